using System.Drawing;

namespace IxmeZa.Fax.Faxviewer
{
  /// <summary>
  /// Hands on each decoded page and the progress value (percent of the pages).
  /// </summary>
  internal delegate void sendBitmap(Bitmap bmSeite, int progress);
}
