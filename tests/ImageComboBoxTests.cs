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
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                this.OnDrawItem(new DrawItemEventArgs(graphics, this.Font, new Rectangle(0, 0, 120, 20), index, DrawItemState.None, Color.Black, Color.White));
            }
            return bitmap;
        }
        public int Measure(int height)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                MeasureItemEventArgs e = new MeasureItemEventArgs(graphics, 0, height);
                this.OnMeasureItem(e);
                return e.ItemHeight;
            }
        }
    }

    static TestBox NewBox()
    {
        Form form = new Form();
        TestBox box = new TestBox();
        box.ImageList.ColorDepth = ColorDepth.Depth32Bit;
        box.ImageList.ImageSize = new Size(16, 16);
        Bitmap red = new Bitmap(16, 16);
        using (Graphics graphics = Graphics.FromImage(red))
        {
            graphics.Clear(Color.Red);
        }
        box.ImageList.Images.Add(red);
        form.Controls.Add(box);
        form.Show();
        return box;
    }

    static bool HasRed(Bitmap bitmap)
    {
        return Enumerable.Range(0, 16).Any(x => Enumerable.Range(0, 16).Any(y => bitmap.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()));
    }

    static bool HasTextRightOfPicture(Bitmap bitmap)
    {
        return Enumerable.Range(16, bitmap.Width - 16).Any(x => Enumerable.Range(0, bitmap.Height).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.5f));
    }

    [Fact]
    public void EntryWithPictureIsDrawnWithPictureAndText()
    {
        TestBox box = NewBox();
        box.Items.Add(new ImageComboBox.ImageComboItem("Red", 0));
        Bitmap bitmap = box.Draw(0);
        Assert.True(HasRed(bitmap));
        Assert.True(HasTextRightOfPicture(bitmap));
    }

    [Fact]
    public void EntriesWithoutUsablePictureGetTextOnly()
    {
        TestBox box = NewBox();
        box.Items.Add(new ImageComboBox.ImageComboItem("None", -1));
        box.Items.Add(new ImageComboBox.ImageComboItem("Past", 1));
        box.Items.Add("Plain");
        for (int index = 0; index < 3; index++)
        {
            Bitmap bitmap = box.Draw(index);
            Assert.False(HasRed(bitmap));
            Assert.True(HasTextRightOfPicture(bitmap));
        }
    }

    [Fact]
    public void NoEntryDrawsTheBoxText()
    {
        TestBox box = NewBox();
        Assert.False(HasTextRightOfPicture(box.Draw(-1)));
        box.Text = "Typed";
        Assert.True(HasTextRightOfPicture(box.Draw(-1)));
    }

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
        box.Items.Add(new ImageComboBox.ImageComboItem("First", 0));
        box.Items.Add(new ImageComboBox.ImageComboItem("Second", -1));
        box.SelectedIndex = 1;
        Assert.Equal("Second", box.Text);
        Assert.Equal(1, box.FindStringExact("Second"));
    }
}
