/*
 * Declares the namespace's enums for control state, art-text style and gradient mode, plus an
 * event delegate taking UpDownButtonPaintEventArgs.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace MyControls
{
  /// <summary>
  /// Internal, so these states are hidden outside this assembly, unlike the public enums below.
  /// </summary>
  internal enum ControlState
  {
    Normal,
    Hover,
    Pressed,
    Focused
  }

  public enum ArtTextStyle
  {
    None,
    Border,
    Relievo,
    Forme
  }

  public enum GradientMode
  {
    Vertical,
    VerticalCenter,
    Horizontal,
    HorizontalCenter,
    Diagonal
  }

  public delegate void UpDownButtonPaintEventHandler(object sender, UpDownButtonPaintEventArgs e);
}
