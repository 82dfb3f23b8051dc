using System;
using System.Drawing;
using System.Windows.Forms;
namespace CytaTro.KeePass {
  internal sealed partial class EmulatorEventArgs : Form {
    /// <summary>
    /// Resets the layout before the info panel is filled: the ready panel's box, label and
    /// buttons are shown, and the info panel sits right under the ready panel.
    /// </summary>
    private void ResetLayout ()
    {
      try
      {
        textBoxFileName.Visible = true;
        labelProgressBar.Visible = true;
        buttonExport.Visible = true;
        buttonCopy.Visible = true;
        buttonCancel.Visible = true;
        panelInfo.Location = new Point (panelReady.Left, panelReady.Bottom);
      }
      catch {}
    }

    /// <summary>
    /// FormClosing handler. Like the close button, it aborts a still-running worker.
    /// </summary>
    private void EmulatorEventArgs_FormClosing (object sender, FormClosingEventArgs e)
    {
      try
      {
        if (m_threadWork != null && m_threadWork.IsAlive)
        {
          m_threadWork.Abort ();
        }
      }
      catch {}
    }
  }
}
