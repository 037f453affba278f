using ralraRex.MetaData.Core;
namespace ralraRex.CollapseDb.Client
{
    /// <summary>
    /// Carries the user's chosen job options to the background compaction work; BackupPath is read
    /// together with IsBackUpDb.
    /// </summary>
    class CollapseDbDoWorkArgs
    {
        /// <summary>
        /// 备份路径
        /// </summary>
        public string BackupPath { get; set; }
        /// <summary>
        /// 备份数据库
        /// </summary>
        public bool IsBackUpDb { get; set; }
        /// <summary>
        /// 折叠复制数据表
        /// </summary>
        public bool IsCollapseReplication { get; set; }
        /// <summary>
        /// 索引重建
        /// </summary>
        public bool IsRebuildIndex { get; set; }
        /// <summary>
        /// 数据库收缩
        /// </summary>
        public bool IsShrinkDb { get; set; }
    }
}
