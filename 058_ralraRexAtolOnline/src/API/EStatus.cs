/*
 * Status names whose Description text equals each member name. The first member, none, is the
 * default value 0.
 */
using System.ComponentModel;

namespace ralraRex.AtolOnline.API
{
    public enum EStatus
    {
        [Description("none")]
        none,
        [Description("wait")]
        wait,
        [Description("done")]
        done,
        [Description("fail")]
        fail,
        [Description("proc")]
        proc
    }
}
