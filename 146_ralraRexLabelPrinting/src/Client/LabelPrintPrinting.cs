/*
 * Builds a print queue from the selected items and a scenario, then hands the queue to a layout
 * manager, which pulls entries one at a time through events. Print sorts the scenario's actions by
 * priority and lets each action decide, item by item, whether it applies. Each match with a
 * positive quantity becomes one queue entry. The class keeps a shared enumerator over the queue:
 * the LabelPrint handler reads the current entry and advances it, and the Reset handler rewinds it
 * to the first entry.
 */
using System;
using System.Collections.Generic;
using ralraRex.LabelPrinting.BusinessObjects;

namespace ralraRex.LabelPrinting.Client
{
    public class LabelPrintPrinting
    {
        private LastOperationResult lastOperationResult;
        private List<LabelPrintItemAction> label2Action = new List<LabelPrintItemAction>();
        private List<LABEL_PRINT_ITEM> items;
        private LABEL_PRINT_SCEN scenario;
        /// <summary>
        /// Cursor over label2Action. It is replaced by ResetEnumerator and advanced by Print, by
        /// the Reset handler and by OnLabelPrint.
        /// </summary>
        List<LabelPrintItemAction>.Enumerator enumerator;

        public LabelPrintPrinting(List<LABEL_PRINT_ITEM> items)
        {
            this.items = items;
        }

        public LastOperationResult LastOperationResult
        {
            get { return lastOperationResult; }
        }

        public List<LABEL_PRINT_ITEM> Items
        {
            get { return items; }
        }

        private LABEL_PRINT_SCEN Scenario
        {
            get { return scenario; }
            // The scenario's own action list is sorted in place, ascending by PRIORITY, so actions
            // are evaluated in that order.
            set 
            { 
                scenario = value;
                if (value != null)
                    value.Actions.Sort((a1, a2) => a1.PRIORITY.CompareTo(a2.PRIORITY));
            }
        }

        public void Print(LABEL_PRINT_SCEN scenario)
        {
            // Clears the queue from the previous call, so each Print starts with an empty queue.
            label2Action.Clear();
            Scenario = scenario;

            /* Заполнение очереди на печать */
            foreach(LABEL_PRINT_ITEM item in Items)
                if (item.SELECTED)
                {
                    // Each item starts as not printed. Each relation's Evaluate then receives the
                    // outcome of the relation before it for the same item.
                    lastOperationResult = LastOperationResult.ItemNotPrinted;
                    foreach(LABEL_PRINT_SCEN_ACT relation in Scenario.Actions)
                    {
                        bool success = relation.Evaluate(item, lastOperationResult);
                        lastOperationResult = (success) ? 
                            LastOperationResult.ItemPrinted : 
                            LastOperationResult.ItemNotPrinted;
                        if (!success) continue;
                        int quantity = 0;
                        // Picks which quantity field of the item sets the copy count, depending on
                        // the action. For example, Label uses LABEL_QUANTITY, cast to int.
                        switch(relation.Action._UsingQuantity)
                        {
                            case ActionUseQuantity.Price:
                                quantity = item.PRICE_QUANTITY;
                                break;

                            case ActionUseQuantity.Label:
                                quantity = (int)item.LABEL_QUANTITY;
                                break;

                            case ActionUseQuantity.Stel:
                                quantity = (int)item.STEL_QUANTITY;
                                break;

                            default:
                                throw new ArgumentException("action.Action._UsingQuantity");
                        }
                        // Matches with a zero or negative quantity still update
                        // lastOperationResult but add nothing to the queue.
                        if (quantity <= 0) continue;
                        // A CURRENT_LIMIT of 0 or less means no cap. With a limit of 10, a
                        // quantity of 25 becomes 10 and a quantity of 7 stays 7.
                        if (Scenario.CURRENT_LIMIT > 0 && quantity > Scenario.CURRENT_LIMIT)
                            quantity = Scenario.CURRENT_LIMIT;
                        label2Action.Add(new LabelPrintItemAction(item, relation.Action, quantity));
                    }
                }
            ResetEnumerator();
            // If the queue is empty, no layout manager is created and nothing prints. Otherwise
            // the enumerator now points at the first entry.
            if (!enumerator.MoveNext()) return;

            ILayoutManager manager = scenario.CreateLayoutManager();
            if (manager == null) throw new ArgumentException("Не удалось создать менеджер расположения");
            manager.LoadSettings(scenario.LAYOUT_SETTINGS);
            manager.LabelPrint += OnLabelPrint;
            // Rewinds the cursor and moves it onto the first entry again, so the manager can run
            // through the queue from the start.
            manager.Reset += (sender, e) =>
                {
                    ResetEnumerator();
                    enumerator.MoveNext();
                };
            manager.Print();
        }

        public void ResetEnumerator()
        {
            enumerator = label2Action.GetEnumerator();
        }

        /// <summary>
        /// Answers one label request by filling the event args from the current queue entry, then
        /// moving to the next entry. Once the queue is used up, Current is null and the args are
        /// left unchanged.
        /// </summary>
        private void OnLabelPrint(object sender, LabelPrintEventArgs e)
        {
            if (enumerator.Current == null) return;
            e.Label = enumerator.Current.Item;
            e.Action = enumerator.Current.Action;
            e.Quantity = enumerator.Current.Quantity;
            // The barcode type comes from the action, so one item can print with different
            // barcodes under different actions.
            e.Label.BarcodeType = e.Action._BarcodeType;
            enumerator.MoveNext();
        }
    }
}
