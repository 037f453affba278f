/*
 * One system message row: its lookup code and its text.
 */
namespace ralraRex.ARMSysMessage.Entities
{
    public class SYS_MESSAGE
    {
        public string CODE { get; set; }

        public string VALUE { get; set; }
    }
}
