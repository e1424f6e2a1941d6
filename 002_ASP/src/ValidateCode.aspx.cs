/*
 * Serves a small GIF image holding a fresh four-digit code. The code is also kept in the session
 * under ADMIN_LOGIN_CODE. GenerateCheckCode must run before CreateCheckCodeImage because it both
 * stores the code and supplies the text that is drawn. Each request therefore replaces the stored
 * code with the one in the image just sent.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;


public partial class Ajax_ValidateCode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CreateCheckCodeImage(GenerateCheckCode());
    }
    //产生验证码值
    private string GenerateCheckCode()
    {
        string checkCode = string.Empty;
        // Each digit comes from four new bytes of the cryptographic generator. The weaker Random
        // is used only for the visual noise.
        System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider();
        byte[] bytes = new byte[4];
        for (int i = 0; i < 4; i++)
        {
            random.GetBytes(bytes);
            // Masking with int.MaxValue clears the sign bit so the remainder below is never
            // negative. A value of 1234567, for example, gives digit '7'.
            int number = BitConverter.ToInt32(bytes, 0) & int.MaxValue;
            char code = (char)('0' + (char)(number % 10));
            checkCode += code.ToString();
        }
        // This overwrites any earlier code in the session, so only the most recently served image
        // can match.
        Session["ADMIN_LOGIN_CODE"] = checkCode;
        return checkCode;
    }
    //输出验证码图片
    private void CreateCheckCodeImage(string checkCode)
    {
        // An empty code produces no image and no response body from this method.
        if (checkCode == null || checkCode.Trim() == String.Empty)
            return;

        // The width is 12.5 pixels per character rounded up, so four digits give a 50 by 22
        // bitmap.
        System.Drawing.Bitmap image = new System.Drawing.Bitmap((int)Math.Ceiling((checkCode.Length * 12.5)), 22);
        Graphics g = Graphics.FromImage(image);

        try
        {
            //生成随机生成器
            Random random = new Random();

            //画图片的背景
            g.Clear(Color.White);

            //画图片的干扰线
            for (int i = 0; i < 25; i++)
            {
                int x1 = random.Next(image.Width);
                int x2 = random.Next(image.Width);
                int y1 = random.Next(image.Height);
                int y2 = random.Next(image.Height);

                using (Pen pen = new Pen(Color.White))
                {
                    g.DrawLine(pen, x1, y1, x2, y2);
                }
            }

            using (Font font = new System.Drawing.Font("Arial", 13, (System.Drawing.FontStyle.Regular)))
            using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height), Color.Navy, Color.Navy, 1.2f, true))
            {
                // The text is drawn at an offset of 2,2 inside the border, over the lines drawn
                // before it.
                g.DrawString(checkCode, font, brush, 2, 2);
            }

            //画图片的前景干扰点
            for (int i = 0; i < 20; i++)
            {
                int x = random.Next(image.Width);
                int y = random.Next(image.Height);

                // Noise pixels are set after the text, so they can land on the digits.
                image.SetPixel(x, y, Color.FromArgb(random.Next()));
            }

            //画图片的边框线.
            using (Pen pen = new Pen(Color.Red))
            {
                // The rectangle is one pixel smaller than the image so that its right and bottom
                // edges stay inside the bitmap.
                g.DrawRectangle(pen, 0, 0, image.Width - 1, image.Height - 1);
            }

            //保存图片数据
            MemoryStream stream = new MemoryStream();
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);

            //输出图片流
            Response.ClearContent();
            Response.ContentType = "image/Gif";
            Response.BinaryWrite(stream.ToArray());
        }

        finally
        {
            // The finally block releases the graphics object and the bitmap even if drawing or
            // saving throws.
            g.Dispose();
            image.Dispose();
        }
    }
}
