/*
 * Lists the filter modes for the checksum comparison. PassAll is a second name for All.
 */
using System.Windows.Forms;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ReplicationShared.Exchangers.DbRevision;

namespace ralraRex.DbRevision.Client
{
    public enum FltrChecksum
    {
        /// <summary>
        /// The values after All count up by one, so DiffAll is 1 and Unknown is 5.
        /// </summary>
        All = 0,
        DiffAll,
        DiffNotEmpty,
        DiffEmptyLocal,
        DiffEmptyRemote,
        Unknown,

        /// <summary>
        /// Because PassAll has the value 0, it compares equal to All and is indistinguishable from
        /// All at run time.
        /// </summary>
        PassAll = All // синоним: без фильтра
    }
}
