using System.Xml.Schema;
using System.Windows.Forms;
using drabevan.Framework.View;

namespace drabevan.Framework.Model
{
  /// <summary>
  /// Takes the file name of the source that was updated.
  /// </summary>
  public delegate void SourceUpdateHandler(string filename);
}
