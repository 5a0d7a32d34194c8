/*
 * Builds a form holding an ImageComboBox with three coloured 16×16 squares, one entry without a
 * picture and one plain string, then runs it.
 */
using System.Drawing;
using System.Windows.Forms;
using G2Map;

static class Program
{
    static void Main()
    {
        Form form = new Form();
        ImageComboBox box = new ImageComboBox();
        box.Width = 200;
        foreach (Color color in new[] { Color.Red, Color.Green, Color.Blue })
        {
            Bitmap picture = new Bitmap(16, 16);
            Graphics.FromImage(picture).Clear(color);
            box.ImageList.Images.Add(picture);
            // Count - 1 is the index of the bitmap just added, so each entry shows its own colour.
            box.Items.Add(new ImageComboBox.ImageComboItem(color.Name, box.ImageList.Images.Count - 1));
        }
        // An image index of -1 gives an entry with text only.
        box.Items.Add(new ImageComboBox.ImageComboItem("No picture", -1));
        box.Items.Add("Plain string");
        box.DropDownItemHeight = 20;
        // Mono sizes the drop-down list from ItemHeight, not from the measured rows.
        box.ItemHeight = 20;
        form.Controls.Add(box);
        Application.Run(form);
    }
}
