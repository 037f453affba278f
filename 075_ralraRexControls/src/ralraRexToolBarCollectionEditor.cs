namespace ralraRex.Controls
{
    using System;
    using System.ComponentModel.Design;

    public class ralraRexToolBarCollectionEditor : System.ComponentModel.Design.CollectionEditor
    {
        public ralraRexToolBarCollectionEditor(Type t) : base(t)
        {
        }

        /// <summary>
        /// Items added in the designer are always created as ralraRexToolBarButton, whatever the
        /// collection's item type.
        /// </summary>
        protected override Type CreateCollectionItemType()
        {
            return typeof(ralraRexToolBarButton);
        }
    }
}
