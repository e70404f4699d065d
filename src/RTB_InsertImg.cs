using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SkypeForWindows
{
    /// <summary>
    /// Puts an image into a RichTextBox at the caret, as an RTF picture.
    /// </summary>
    public class RTB_InsertImg
    {
        public static void InsertImage(RichTextBox richTextBox, Image image)
        {
            byte[] bytes;
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                bytes = stream.ToArray();
            }

            StringBuilder rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi{\pict\pngblip\picw").Append(image.Width).Append(@"\pich").Append(image.Height);
            rtf.Append(@"\picwgoal").Append(image.Width * 15).Append(@"\pichgoal").Append(image.Height * 15).Append(" ");
            foreach (byte b in bytes)
            {
                rtf.Append(b.ToString("x2"));
            }
            rtf.Append("}}");
            int index = richTextBox.SelectionStart;
            richTextBox.SelectedRtf = rtf.ToString();

            // Mono's RichTextBox reads the picture but never paints it: there the image is shown
            // over the place it takes in the text.
            if (Type.GetType("Mono.Runtime") != null)
            {
                PictureBox picture = new PictureBox();
                picture.Image = image;
                picture.Size = image.Size;
                picture.Location = richTextBox.GetPositionFromCharIndex(index);
                richTextBox.Controls.Add(picture);
            }
        }
    }
}
