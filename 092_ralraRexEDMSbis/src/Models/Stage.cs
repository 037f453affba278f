/*
 * A named stage with actions. Parse fills Name and ActionList, and ActionList is never null after
 * parsing. Create writes Name and the single Action instead, so Action must be set by the caller
 * before sending.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class Stage : IDocflowObject
    {
        public Stage()
        {
        }

        public Stage(DocflowAXLib.ISimpleObject simpleObject)
        {
            Parse(simpleObject);
        }

        public string Name { get; set; }
        public Action Action { get; set; }
        public DocflowObjectList<Action> ActionList { get; set; }

        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            result.Write("Название", Name);

            // Action is not filled by Parse, so it must be assigned before Create is called.
            result.WriteObject("Действие", Action.Create(docflow));

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            if (simpleObject == null)
                throw new ArgumentNullException("simpleObject");

            Name = simpleObject.Read("Название");

            var actionList = simpleObject.ReadObjectList("Действие");

            // Building the list parses each entry, so Action's Parse must be supported whenever
            // the source list is non-empty; a missing key gives an empty list.
            ActionList = actionList != null ?
                new DocflowObjectList<Action>(actionList) :
                new DocflowObjectList<Action>();
        }
    }
}
