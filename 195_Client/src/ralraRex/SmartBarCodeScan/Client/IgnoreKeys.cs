/*
 * Holds the integer codes of paging, navigation, print-screen, Insert and Delete keys, converting
 * a fixed Keys list with Convert.ToInt32 so the values can be matched against plain int key codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.SmartBarCodeScan.Client
{
    class IgnoreKeys
    {

        /// <summary>
        /// The public setter lets callers replace the list after construction.
        /// </summary>
        public List<int> List { get; set; }
        public IgnoreKeys()
        {
            List = new List<Keys>
            {
                Keys.Prior,
                Keys.Next,
                Keys.Next,
                Keys.End,
                Keys.Home,
                Keys.Left,
                Keys.Up,
                Keys.Right,
                Keys.Down,
                Keys.Select,
                Keys.Print,
                Keys.Snapshot,
                Keys.PrintScreen,
                Keys.Insert,
                Keys.Delete
            }.Select(s => Convert.ToInt32(s)).ToList();
        }
    }
}
