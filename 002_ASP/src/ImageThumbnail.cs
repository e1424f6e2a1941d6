/*
 * Resizes an image file to a given width and height and saves it, choosing the output format from
 * the new file's extension.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;



/// <summary>
///ImageThumbnail 的摘要说明
/// </summary>
public class ImageThumbnail
{
    //将原图缩放到指定大小
    public void ThumbnailImage(string oldImagePath, string newImagePath, int newWidth, int newHeight)
    {
        
         String Img = oldImagePath;

        String GoImg = newImagePath;


        //原图
        System.Drawing.Image OldImage = System.Drawing.Image.FromFile(Img);

        //目标宽度和高度
        System.Drawing.Size To = new System.Drawing.Size(newWidth, newHeight);

        //按目标大小绘图
        System.Drawing.Image ToImage = new Bitmap(To.Width, To.Height);

        //根据ToImage生成画板
        Graphics g = Graphics.FromImage(ToImage);

        g.InterpolationMode = InterpolationMode.High;
        g.SmoothingMode = SmoothingMode.HighQuality;

        //清除画布,背景设置为透明
        g.Clear(Color.Transparent);

        // The whole source is stretched over the whole target, so the aspect ratio is kept only if
        // newWidth and newHeight match it.
        g.DrawImage(OldImage, new Rectangle(0, 0, ToImage.Width, ToImage.Height), new Rectangle(0, 0, OldImage.Width, OldImage.Height), GraphicsUnit.Pixel);

        // The source can be released before saving because its pixels are already drawn onto
        // ToImage.
        OldImage.Dispose();
        ToImage.Save(GoImg, GetFormat(GoImg));

        OldImage.Dispose();
        g.Dispose();
        ToImage.Dispose();
    }
    private ImageFormat GetFormat(string name)
    {
        // Takes the text after the last '.'. With no dot, LastIndexOf gives -1 and the whole name
        // is used, which falls to the JPEG default.
        string ext = name.Substring(name.LastIndexOf(".") + 1);
        switch (ext.ToLower())
        {
            // Extensions match case-insensitively, and any extension not listed is saved as JPEG.
            case "jpg":
            case "jpeg":
                return ImageFormat.Jpeg;
            case "bmp":
                return ImageFormat.Bmp;
            case "png":
                return ImageFormat.Png;
            case "gif":
                return ImageFormat.Gif;
            default:
                return ImageFormat.Jpeg;
        }
    }
}
