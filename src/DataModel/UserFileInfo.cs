/// <summary>
/// 本地管理文件列表
/// </summary>
namespace SoltaRa.DataModel
{
    /// <summary>
    /// Describes one file in the conversion list. seq identifies it in UI callbacks, and the full
    /// path is filePath joined to fileName with a backslash.
    /// </summary>
    public class UserFileInfo
    {
        public UserFileInfo(int seq, string fileName, string filePath, string filesize, int pageCount,int startPage,int endPage)
        {
            this.seq = seq;
            this.fileName = fileName;
            this.filePath = filePath;
            this.filesize = filesize;
            this.pageCount = pageCount;
            this.startPage = startPage;
            this.endPage = endPage;
        }
        public int seq { get; set; }
        public string fileName { get; set; }
        public string filePath { get; set; }
        public string filesize { get; set; }
        public int pageCount { get; set; }
        /// <summary>
        /// startPage and endPage bound an inclusive range, and the converter copies every page from
        /// start to end.
        /// </summary>
        public int startPage { get; set; }   //选择转换开始页
        public int endPage { get; set; }   //选择转换结束页
    }
}
