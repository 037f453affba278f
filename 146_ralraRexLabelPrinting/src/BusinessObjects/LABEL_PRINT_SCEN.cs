/*
 * Models a named label-printing scenario with a layout type, a limit and an ordered list of
 * LABEL_PRINT_SCEN_ACT steps, each pairing a LABEL_PRINT_ACT with an optional LABEL_PRINT_COND.
 * CreateLayoutManager turns the layout type into a layout manager object. ToXml then writes the
 * scenario fields, that manager's saved settings and every step, stamping each step with the
 * scenario id and its list position first. A step passes Evaluate when it has no condition or its
 * condition accepts the item, and setting a step's ID properties loads the action or condition
 * through its BL objects.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.LabelPrinting.Client;
using ralraRex.LabelPrinting.Client.LayoutManagers;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.LabelPrinting.Server;

namespace ralraRex.LabelPrinting.BusinessObjects
{
        public class LABEL_PRINT_SCEN
        {
            /// <summary>
            /// A new scenario starts with a fresh Guid; Equals compares only this id, so assigning
            /// a loaded id makes the object equal to any other copy of that scenario.
            /// </summary>
            private Guid id_label_print_scen = Guid.NewGuid();
            private string name = String.Empty;
            private string layout_settings;
            private LayoutManagerType layoutManagerType = LayoutManagerType.TemplateXml;
            private List<LABEL_PRINT_SCEN_ACT> actions = new List<LABEL_PRINT_SCEN_ACT>();
            /// <summary>
            /// Stays null until CreateLayoutManager runs; ToXml writes LAYOUT_SETTINGS only when it
            /// is set, taking them from the manager rather than from layout_settings.
            /// </summary>
            private ILayoutManager layoutManager;

            public string NAME
            {
                get { return name; }
                set { name = value; }
            }

            public Guid ID_LABEL_PRINT_SCEN
            {
                get { return id_label_print_scen; }
                set { id_label_print_scen = value; }
            }

            public string LAYOUT_SETTINGS
            {
                get { return layout_settings; }
                set { layout_settings = value; }
            }

            public string LAYOUT_TYPE
            {
                get { return layoutManagerType.ToString(); }
                // Enum.Parse is case-sensitive and throws on null, empty or unknown text, and the
                // catch turns all of these into TemplateXml: "Direct" gives Direct, "direct" gives
                // TemplateXml. A numeric string parses even when no member has that value.
                set
                {
                    try
                    {
                        layoutManagerType = (LayoutManagerType)Enum.Parse(typeof (LayoutManagerType), value);
                    }
                    catch
                    {
                        layoutManagerType = LayoutManagerType.TemplateXml;
                    }
                }
            }

            public int CURRENT_LIMIT { get; set; }

            /// <summary>
            /// Returns the live list, so callers add, remove and reorder steps directly; that order
            /// becomes each step's PRIORITY when ToXml runs.
            /// </summary>
            public List<LABEL_PRINT_SCEN_ACT> Actions 
            { 
                get { return actions; }
            }

            public LayoutManagerType LayoutManagerType
            {
                get { return layoutManagerType; }
                set { layoutManagerType = value; }
            }

            public ILayoutManager LayoutManager
            {
                get { return layoutManager; }
            }

            /// <summary>
            /// Each call builds a new manager, replacing the earlier one and any settings it held;
            /// a type with no case keeps and returns the previous manager, which is null if none
            /// was ever built.
            /// </summary>
            public ILayoutManager CreateLayoutManager()
            {
                switch (layoutManagerType)
                {
                    case LayoutManagerType.TemplateXml:
                        layoutManager = new TemplateXmlLayoutManager();
                        break;
                    case LayoutManagerType.Direct:
                        layoutManager = new DirectLayoutManager();
                        break;
                    default:
                        break;
                }
                return layoutManager;
            }

            public void ToXml(XmlNode root)
            {
                root.AddNode("ID_LABEL_PRINT_SCEN", ID_LABEL_PRINT_SCEN);
                root.AddNode("NAME", NAME);
                root.AddNode("LAYOUT_TYPE", LAYOUT_TYPE);
                root.AddNode("CURRENT_LIMIT", (long)CURRENT_LIMIT);
                if (layoutManager != null)
                {
                    root.AddNode("LAYOUT_SETTINGS", layoutManager.SaveSettings().InnerXml);
                }

                foreach (var act in Actions)
                {
                    var node = root.AddNode("SCEN_ACTION");
                    // Each step is stamped with this scenario's id and its position before it
                    // writes itself, so three steps get priorities 0, 1 and 2; IndexOf finds the
                    // first occurrence, so one instance listed twice gets the same index both
                    // times.
                    act.ID_LABEL_PRINT_SCEN = ID_LABEL_PRINT_SCEN;
                    act.PRIORITY = Actions.IndexOf(act);
                    act.ToXml(node);
                }
            }

            public override string ToString()
            {
                return name;
            }

            public override bool Equals(object obj)
            {
                // Two scenarios are equal when their ids match, whatever their names; any other
                // object falls back to object.Equals, which compares references and gives false
                // for null.
                var scen = obj as LABEL_PRINT_SCEN;
                if (scen != null)
                {
                    return scen.ID_LABEL_PRINT_SCEN == ID_LABEL_PRINT_SCEN;
                }
                return base.Equals(obj);
            }
        }



    /// <summary>
    /// One step of a scenario: an action to run and an optional condition guarding it, ordered by
    /// PRIORITY.
    /// </summary>
    public class LABEL_PRINT_SCEN_ACT : ICloneable, ITableEditorItem
    {
        private LABEL_PRINT_ACT_BL actBl;
        private LABEL_PRINT_COND_BL condBl;
        private Guid id_label_print_scen_act = Guid.NewGuid();
        private Guid id_label_print_scen;
        private int priority;
        private LABEL_PRINT_COND condition;
        private LABEL_PRINT_ACT action;

        /// <summary>
        /// The connection string goes to both BL objects, which the ID setters use to load the
        /// action and condition; the parameterless constructor creates them without one.
        /// </summary>
        public LABEL_PRINT_SCEN_ACT(string connectionString)
        {
            actBl = new LABEL_PRINT_ACT_BL(connectionString);
            condBl = new LABEL_PRINT_COND_BL(connectionString);
        }

        public LABEL_PRINT_SCEN_ACT()
        {
            actBl = new LABEL_PRINT_ACT_BL();
            condBl = new LABEL_PRINT_COND_BL();
        }

        public LABEL_PRINT_SCEN_ACT(LABEL_PRINT_ACT act)
            : this()
        {
            action = act;
        }

        public void CreateNewCondition()
        {
            if (condition == null)
            {
                condition = new LABEL_PRINT_COND();
            }
        }

        public Guid ID_LABEL_PRINT_SCEN_ACT
        {
            get { return id_label_print_scen_act; }
            set { id_label_print_scen_act = value; }
        }

        public Guid ID_LABEL_PRINT_SCEN
        {
            get { return id_label_print_scen; }
            set { id_label_print_scen = value; }
        }

        public Guid ID_LABEL_PRINT_ACT
        {
            get { return Action.ID_LABEL_PRINT_ACT; }
            // The setter replaces the action with the one actBl loads for the id; the getter reads
            // Action, so it needs an action to be present.
            set { action = actBl.Load(value); }
        }

        public Guid ID_LABEL_PRINT_COND
        {
            // With no condition the id reads as Guid.Empty; setting an id loads a condition
            // through condBl.
            get { return condition == null ? Guid.Empty : condition.ID_LABEL_PRINT_COND; }
            set { condition = condBl.Load(value); }
        }

        public int PRIORITY
        {
            get { return priority; }
            set { priority = value; }
        }

        public LABEL_PRINT_COND Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        public LABEL_PRINT_ACT Action
        {
            get { return action; }
        }

        public void ChangeAction(LABEL_PRINT_ACT act)
        {
            if (act == null)
            {
                return;
            }
            action = act;
        }

        public bool Evaluate(LABEL_PRINT_ITEM item, LastOperationResult lastOperationResult)
        {
            // A step without a condition always passes; otherwise the condition decides from the
            // item and the last operation's result.
            return condition == null || condition.Evaluate(item, lastOperationResult);
        }

        public string ACTION_NAME
        {
            get
            {
                if (action != null)
                {
                    return action.NAME;
                }
                return String.Empty;
            }
            // The setter discards the value; the name always comes from the current action and is
            // empty when there is none.
            set
            {
            }
        }

        public string CONDITION_TEXT
        {
            get
            {
                if (condition != null)
                {
                    return condition.TEXT;
                }
                return String.Empty;
            }
            set
            {
            }
        }


        public void ToXml(XmlNode root)
        {
            root.AddNode("ID_LABEL_PRINT_SCEN_ACT", ID_LABEL_PRINT_SCEN_ACT);
            root.AddNode("ID_LABEL_PRINT_SCEN", ID_LABEL_PRINT_SCEN);
            root.AddNode("PRIORITY", (long)PRIORITY);
            root.AddNode("ID_LABEL_PRINT_ACT", Action.ID_LABEL_PRINT_ACT);
            if (Condition != null)
            {
                root.AddNode("ID_LABEL_PRINT_COND", Condition.ID_LABEL_PRINT_COND);
                // ID_PARENT is cleared on the live condition object before it writes itself into
                // this same node, so the change remains on the condition after ToXml returns.
                Condition.ID_PARENT = Guid.Empty;
                Condition.ToXml(root);
            }
        }

        #region Implementation of ICloneable

        public object Clone()
        {
            // The copy keeps both ids and the priority and gets its own clones of action and
            // condition, but its BL objects come from the parameterless constructor, not from any
            // connection string this step was built with.
            var scenAct = new LABEL_PRINT_SCEN_ACT();
            scenAct.id_label_print_scen_act = id_label_print_scen_act;
            scenAct.id_label_print_scen = id_label_print_scen;
            scenAct.priority = priority;
            scenAct.action = action != null ? (LABEL_PRINT_ACT) action.Clone() : null;
            scenAct.condition = condition != null ? (LABEL_PRINT_COND) condition.Clone() : null;
            return scenAct;
        }
        #endregion
    }
}
