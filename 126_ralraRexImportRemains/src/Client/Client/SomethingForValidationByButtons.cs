/*
 * Groups validation results under one identifier: a single entry in Row plus a list in Cells.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.ImportRemains.Client.Client
{
    internal class SomethingForValidationByButtons
    {
        public Guid Id { get; set; }
        public CellValidationArgs Row { get; set; }
        public List<CellValidationArgs> Cells { get; set; }
    }
}
