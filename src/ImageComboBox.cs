/*
 * Draws a combo box whose entries pair an image from its ImageList with centered text. The
 * constructor turns on variable owner-draw, so Windows Forms calls OnMeasureItem for each item's
 * height and OnDrawItem to paint it. Only items of exactly type ImageComboItem get an image at the
 * left edge. Other items are drawn as text only. The text is offset by one image width, so entries
 * line up with or without an image.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace G2Map
{
    public class ImageComboBox : ComboBox
    {
        public ImageList ImageList
        {
            get;
            set;
        }
        /// <summary>
        /// Pixel height used for every drop-down item; -1 leaves the base measurement in place.
        /// </summary>
        public int DropDownItemHeight
        {
            get;
            set;
        }
        public ImageComboBox() : base()
        {
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.ImageList = new ImageList();
            // -1 is the value OnMeasureItem checks for, so a new control keeps the default item
            // height until this is set.
            this.DropDownItemHeight = -1;
        }
        public class ImageComboItem
        {
            public string Text
            {
                get;
                set;
            }
            public int ImageIndex
            {
                get;
                set;
            }
            public ImageComboItem()
            {
                this.Text = null;
                this.ImageIndex = -1;
            }
            public ImageComboItem(string text, int imageIndex)
            {
                this.Text = text;
                this.ImageIndex = imageIndex;
            }

            public override string ToString()
            {
                return Text;
            }
        }
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if (this.DropDownItemHeight != -1)
            {
                e.ItemHeight = this.DropDownItemHeight;
                return;
            }
            base.OnMeasureItem(e);
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            using (StringFormat sFormat = new StringFormat())
            using (SolidBrush drawBrush = new SolidBrush(e.ForeColor))
            {
                sFormat.LineAlignment = StringAlignment.Center;
                sFormat.Alignment = StringAlignment.Center;
                // With a negative index there is no item to draw, so the control's own Text is
                // painted at the top-left, shifted by the image width, without the centering
                // format.
                if (e.Index < 0)
                {
                    e.Graphics.DrawString(this.Text, e.Font, drawBrush, e.Bounds.Left + this.ImageList.ImageSize.Width, e.Bounds.Top);
                }
                else if (this.Items[e.Index].GetType() == typeof(ImageComboItem)) //if the item is actually an ImageComboBox.ImageComboItem
                {
                    ImageComboItem item = (ImageComboItem)this.Items[e.Index];
                    // An index of -1, or one at or past the image count, draws no image. For
                    // example, index 3 with three images falls to the text-only branch.
                    if (item.ImageIndex != -1 && item.ImageIndex < this.ImageList.Images.Count)
                    {
                        this.ImageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, item.ImageIndex);
                        e.Graphics.DrawString(item.Text, e.Font, drawBrush, new RectangleF(e.Bounds.Left + this.ImageList.ImageSize.Width, e.Bounds.Top, e.Bounds.Width - this.ImageList.ImageSize.Width, e.Bounds.Height), sFormat);
                    }
                    else
                    {
                        // Uses the same rectangle as above, leaving the image column blank so the
                        // text stays aligned.
                        e.Graphics.DrawString(item.Text, e.Font, drawBrush, new RectangleF(e.Bounds.Left + this.ImageList.ImageSize.Width, e.Bounds.Top, e.Bounds.Width - this.ImageList.ImageSize.Width, e.Bounds.Height), sFormat);
                    }
                }
                else
                {
                    e.Graphics.DrawString(this.Items[e.Index].ToString(), e.Font, drawBrush, new RectangleF(e.Bounds.Left + this.ImageList.ImageSize.Width, e.Bounds.Top, e.Bounds.Width - this.ImageList.ImageSize.Width, e.Bounds.Height), sFormat);
                }
            }
            base.OnDrawItem(e);
        }
    }
}
