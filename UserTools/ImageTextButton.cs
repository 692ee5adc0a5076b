using System.Windows.Controls;

namespace UserTools
{
    /// <summary>
    /// 图片文字按钮
    /// </summary>
    public class ImageTextButton : Button
    {
    }
}
