/*
 * Checks the box's drawing and measuring by rendering single entries into 120×20 bitmaps through a
 * subclass that calls the protected handlers directly. NewBox puts the box on a shown form with
 * one red picture at image index 0, so index 0 is the only valid picture. A red pixel at (8,8)
 * counts as a drawn picture, and any dark pixel from column 16 rightward counts as text.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using G2Map;
using Xunit;

public class ImageComboBoxTests
{
    // Opens OnDrawItem and OnMeasureItem to the tests.
    class TestBox : ImageComboBox
    {
        public Bitmap Draw(int index)
        {
            Bitmap bitmap = new Bitmap(120, 20);
            // Draws with black foreground on a white background into the whole bitmap, which the
            // pixel checks rely on.
            this.OnDrawItem(new DrawItemEventArgs(Graphics.FromImage(bitmap), this.Font, new Rectangle(0, 0, 120, 20), index, DrawItemState.None, Color.Black, Color.White));
            return bitmap;
        }
        public int Measure(int height)
        {
            MeasureItemEventArgs e = new MeasureItemEventArgs(this.CreateGraphics(), 0, height);
            this.OnMeasureItem(e);
            return e.ItemHeight;
        }
    }

    static TestBox NewBox()
    {
        Form form = new Form();
        TestBox box = new TestBox();
        Bitmap red = new Bitmap(16, 16);
        Graphics.FromImage(red).Clear(Color.Red);
        box.ImageList.Images.Add(red);
        form.Controls.Add(box);
        form.Show();
        return box;
    }

    static bool HasPicture(Bitmap bitmap)
    {
        // The point (8,8) is the centre of a 16-pixel square drawn at the left edge.
        return bitmap.GetPixel(8, 8).ToArgb() == Color.Red.ToArgb();
    }

    static bool HasTextRightOfPicture(Bitmap bitmap)
    {
        // Columns 16 to 119 lie right of the picture, and brightness below 0.5 on the white
        // background is taken as text.
        return Enumerable.Range(16, 104).Any(x => Enumerable.Range(0, 20).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.5f));
    }

    [Fact]
    public void EntryWithPictureIsDrawnWithPictureAndText()
    {
        TestBox box = NewBox();
        box.Items.Add(new ImageComboBox.ImageComboItem("Red", 0));
        Bitmap bitmap = box.Draw(0);
        Assert.True(HasPicture(bitmap));
        Assert.True(HasTextRightOfPicture(bitmap));
    }

    [Fact]
    public void EntriesWithoutUsablePictureGetTextOnlyAtTheSameOffset()
    {
        TestBox box = NewBox();
        box.Items.Add(new ImageComboBox.ImageComboItem("Same", 0));
        box.Items.Add(new ImageComboBox.ImageComboItem("Same", -1));
        // Index 1 is out of range, because NewBox adds only one image.
        box.Items.Add(new ImageComboBox.ImageComboItem("Same", 1));
        box.Items.Add("Same");
        Bitmap withPicture = box.Draw(0);
        for (int index = 1; index < 4; index++)
        {
            Bitmap bitmap = box.Draw(index);
            Assert.False(HasPicture(bitmap));
            // Identical pixels right of column 16 mean the text starts at the same offset as on
            // the entry with a picture.
            Assert.True(Enumerable.Range(16, 104).All(x => Enumerable.Range(0, 20).All(y => bitmap.GetPixel(x, y) == withPicture.GetPixel(x, y))));
        }
    }

    [Fact]
    public void NoEntryDrawsTheBoxText()
    {
        TestBox box = NewBox();
        // Index -1 with empty Text must leave the area right of the picture blank.
        Assert.False(HasTextRightOfPicture(box.Draw(-1)));
        box.Text = "Typed";
        Assert.True(HasTextRightOfPicture(box.Draw(-1)));
    }

    /// <summary>
    /// The expected values say 30 and 0 replace the measured 13, while -1 keeps 13.
    /// </summary>
    [Theory]
    [InlineData(30, 30)]
    [InlineData(0, 0)]
    [InlineData(-1, 13)]
    public void DropDownItemHeightReplacesMeasuredHeightUnlessMinusOne(int dropDownItemHeight, int expected)
    {
        TestBox box = NewBox();
        box.DropDownItemHeight = dropDownItemHeight;
        Assert.Equal(expected, box.Measure(13));
    }

    [Fact]
    public void SelectedItemShowsAndIsFoundByItsText()
    {
        TestBox box = NewBox();
        box.Items.Add(new ImageComboBox.ImageComboItem("Second", -1));
        // Index 0 is the only entry, because NewBox adds none.
        box.SelectedIndex = 0;
        Assert.Equal("Second", box.Text);
        Assert.Equal(0, box.FindStringExact("Second"));
    }
}
