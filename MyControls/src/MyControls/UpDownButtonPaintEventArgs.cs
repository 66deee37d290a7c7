using System;

namespace MyControls
{
    public class UpDownButtonPaintEventArgs : EventArgs
    {
    }
}
