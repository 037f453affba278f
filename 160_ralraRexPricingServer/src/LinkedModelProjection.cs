/*
 * Keeps a primary model id, a linked model id and a name, and rejects any state where the two ids
 * are equal. The full constructor and both id setters assign first and then run Check, so a change
 * that makes the ids match throws InvalidOperationException and leaves the equal value stored. The
 * parameterless constructor skips Check and leaves both ids at zero, so assigning zero to either
 * id next throws.
 */
using System;

namespace ralraRex.Pricing.Server
{
    public class LinkedModelProjection
    {
        private long _idLinkedModel;

        private long _idPrimaryModel;

        public LinkedModelProjection()
        {
        }

        public LinkedModelProjection(long idPrimaryModel, long idLinkedModel, string name)
        {
            this._idPrimaryModel = idPrimaryModel;
            this._idLinkedModel = idLinkedModel;
            this.Name = name;
            this.Check();
        }

        public long IdLinkedModel
        {
            get
            {
                return this._idLinkedModel;
            }

            set
            {
                this._idLinkedModel = value;
                this.Check();
            }
        }

        public long IdPrimaryModel
        {
            get
            {
                return this._idPrimaryModel;
            }

            set
            {
                this._idPrimaryModel = value;
                this.Check();
            }
        }

        public string Name { get; set; }

        /// <summary>
        /// Compares the backing fields, so it sees the value a setter has just written; the message
        /// says a model cannot be added to its own linked models.
        /// </summary>
        private void Check()
        {
            if (this._idPrimaryModel == this._idLinkedModel)
            {
                throw new InvalidOperationException("Нельзя добавить в связанные модели саму себя");
            }
        }
    }
}
