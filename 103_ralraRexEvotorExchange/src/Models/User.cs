/*
 * Pairs a user Guid with an integer number.
 */
using System;

namespace ralraRex.Evotor.Exchange.Models
{
    public class User
    {
        public Guid Id { get; set; }
        
        public int Number { get; set; }
    }
}
