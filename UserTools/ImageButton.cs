using System.Windows.Controls;

namespace UserTools
{
    /// <summary>
    /// 图片按钮
    /// </summary>
    public class ImageButton : Button
    {
    }
}
