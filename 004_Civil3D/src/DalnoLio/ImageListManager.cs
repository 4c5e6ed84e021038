/*
 * Builds one ImageList holding ten resource bitmaps, each added under a key equal to its resource
 * name, so list and tree items can pick an image by key or by index, from 0 for DRef16 up to 9 for
 * Attach16; each instance builds its own list.
 */
using System.Windows.Forms;

namespace DalnoLio
{
    /// <summary>
    /// The images the dialogs show in their lists and trees, by their resource names.
    /// </summary>
    internal class ImageListManager
    {
        public ImageList DOTImageList { get; } = new ImageList();

        // ctor
        public ImageListManager()
        {
            DOTImageList.Images.Add("DRef16", Properties.Resources.DRef16);
            DOTImageList.Images.Add("DRef_Surf16", Properties.Resources.DRef_Surf16);
            DOTImageList.Images.Add("DRef_Ali16", Properties.Resources.DRef_Ali16);
            DOTImageList.Images.Add("DRef_Prof16", Properties.Resources.DRef_Prof16);
            DOTImageList.Images.Add("DRef_SLG16", Properties.Resources.DRef_SLG16);
            DOTImageList.Images.Add("DRef_PipeNet16", Properties.Resources.DRef_PipeNet16);
            DOTImageList.Images.Add("DRef_PressNet16", Properties.Resources.DRef_PressNet16);
            DOTImageList.Images.Add("DRef_Crdr16", Properties.Resources.DRef_Crdr16);
            DOTImageList.Images.Add("DRef_VFG16", Properties.Resources.DRef_VFG16);
            DOTImageList.Images.Add("Attach16", Properties.Resources.Attach16);
        }
    }
}
