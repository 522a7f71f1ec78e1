using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using QRCoder;
using static System.Windows.Forms.AxHost;

public class LabelPrinter {
  public string printerName;
  public PaperSize paperSize;
  private Bitmap bitmap;

  public LabelPrinter (string Name, string paperSizeName, int width, int height) {
    printerName = Name;
    paperSize = new PaperSize(paperSizeName, width, height);
  }

  /// <summary>
  /// Draws the stored snapshot at the page's top-left; HasMorePages stays false, so only one page
  /// is printed.
  /// </summary>
  private void PrintPage (object sender, PrintPageEventArgs e) {
    // The page's Graphics belongs to the print controller, which disposes it after the page.
    e.Graphics.DrawImage(bitmap, 0, 0);
  }

  public void print (Form form, string fileName = null) {
    // Clearing focus keeps a focus cue out of the snapshot.
    form.ActiveControl = null;
    // get an image that doesn't have window framing or title bar
    bitmap?.Dispose();
    bitmap = GetFormImageWithoutBorders(form);

    // paper size is in hundredths of an inch, so this gives dots per inch
    bitmap.SetResolution(100f * bitmap.Width / paperSize.Width, 100f * bitmap.Height / paperSize.Height);

    PrintDocument pd = new PrintDocument();
    // StandardPrintController prints without the progress dialog that the default controller
    // shows.
    PrintController controller = new StandardPrintController();
    pd.PrintController = controller;
    pd.PrinterSettings.PrinterName = printerName;
    pd.DefaultPageSettings.PaperSize = paperSize;
    pd.DefaultPageSettings.Color = false;
    pd.DefaultPageSettings.Landscape = false;
    // Resolution is only set for a real printer; print-to-file keeps the driver's default.
    if (fileName == null) {
      pd.DefaultPageSettings.PrinterResolution.X = 300;
      pd.DefaultPageSettings.PrinterResolution.Y = 300;
    } else {
      pd.PrinterSettings.PrintToFile = true;
      pd.PrinterSettings.PrintFileName = fileName;
    }

    pd.PrintPage += new PrintPageEventHandler(PrintPage);
    pd.Print();
  }

  private Bitmap GetControlImage (Control ctl) {
    // get an image of the control
    Bitmap imgform = new Bitmap(ctl.Width, ctl.Height);

    ctl.DrawToBitmap(imgform, new Rectangle(0, 0, ctl.Width, ctl.Height));
    return imgform;
  }

  private Bitmap GetFormImageWithoutBorders (Form form) {
    using (Bitmap imgform = GetControlImage(form)) {
      // Now get a bitmap of the form that's just the client area
      // so get the position of the client rect
      Point screenpoint = form.PointToScreen(new Point(0, 0));
      // The difference between the client origin on screen and the window's corner is the frame
      // size, e.g. client at x 108 with the window at x 100 gives an 8-pixel left border.
      int bordersLeft = screenpoint.X - form.Left;
      int bordersTop = screenpoint.Y - form.Top;
      int width = form.ClientSize.Width;
      int height = form.ClientSize.Height;
      Bitmap borderless = new Bitmap(width, height);
      using (Graphics g = Graphics.FromImage(borderless)) {
        g.DrawImage(imgform,
          0, 0,
          new Rectangle(bordersLeft, bordersTop, width, height),
          GraphicsUnit.Pixel);
        return borderless;
      }
    }
  }

  public static void adjustFormDisplay(Form form, float percentOfScreen = 0.9f) {
    // this puts the form in the upper-left corner and uses the
    // maximum display area possible

    // get screen size
    Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;

    // scale to whichever is smallest (aspect ratio may be weird)
    float scaleFactor = 1;
    if (form.ClientSize.Height > workingArea.Height) {
      scaleFactor = (workingArea.Height * percentOfScreen) / form.ClientSize.Height;
    }
    // The width factor only replaces the height factor when it shrinks more; a form that fits both
    // ways keeps a factor of 1.
    if (form.ClientSize.Width > workingArea.Width)
      scaleFactor = (workingArea.Width * percentOfScreen) / form.ClientSize.Width<scaleFactor?
        (workingArea.Width * percentOfScreen) / form.ClientSize.Width: scaleFactor;
    form.Scale(new SizeF(scaleFactor, scaleFactor));
    ResizeFont(form.Controls, scaleFactor);
    form.Location = new Point(0, 0);
  }

  public static void ResizeFont (Control.ControlCollection coll, float scaleFactor) {
    // this will check all of the controls' fonts and make them the same 
    // scaleFactor as the form
    foreach (Control c in coll) {
      // Containers are only recursed into; just controls without children get a scaled font.
      if (c.HasChildren) {
        ResizeFont(c.Controls, scaleFactor);
      } else {
        c.Font = new Font(
          c.Font.FontFamily.Name,
          c.Font.Size * scaleFactor, c.Font.Style);
      }
    }
  }
}
