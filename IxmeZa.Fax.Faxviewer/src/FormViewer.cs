/*
 * Window that shows fax pages in one gray, scrolling column; each page keeps its own pixel size
 * and they appear in the order added.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IxmeZa.Fax.Faxviewer
{
  /// <summary>
  /// The pages one below the other, scrollable.
  /// </summary>
  internal class FormViewer : Form
  {
    private FlowLayoutPanel flpSeiten;

    public FormViewer()
    {
      flpSeiten = new FlowLayoutPanel();
      flpSeiten.Dock = DockStyle.Fill;
      flpSeiten.FlowDirection = FlowDirection.TopDown;
      // Without wrapping, the top-down flow stays a single column, so AutoScroll gives a vertical
      // scroll bar once the pages outgrow the window.
      flpSeiten.WrapContents = false;
      flpSeiten.AutoScroll = true;
      flpSeiten.BackColor = Color.Gray;
      Controls.Add(flpSeiten);
      ClientSize = new Size(900, 1000);
      Text = "Faxviewer";
    }

    public void AddPage(Bitmap bmSeite, int progress)
    {
      PictureBox pbSeite = new PictureBox();
      pbSeite.Image = bmSeite;
      pbSeite.SizeMode = PictureBoxSizeMode.AutoSize;
      flpSeiten.Controls.Add(pbSeite);
    }
  }
}
