/*
 * Adds a decimal sum and an item list to the inherited order data; building one needs the two
 * strings that the base constructor takes.
 */
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ralraRex.OnlineTerminal.Common;
using ralraRex.OnlineTerminal.MiveNix;
using Newtonsoft.Json;

namespace ralraRex.OnlineTerminal.MiveNix
{
    public class CaptureData : OrderData
    {
        public decimal summ { get; set; }

        /// <summary>
        /// The constructor does not set this list, so it stays null until assigned.
        /// </summary>
        public List<Item> items { get; set; }

        public CaptureData(string legal_pers_short, string store_name) : base(legal_pers_short, store_name) { }
    }
}
