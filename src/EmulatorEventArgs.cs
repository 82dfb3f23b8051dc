/*
 * A fixed-size dialog that runs a database conversion on a background thread and then lets the
 * user save the result to a file. On load it fills the info panel from m_control and
 * AddinEditor.entryCount. buttonExport swaps in the progress panel and starts DoWork, which
 * converts m_control.converter and hands success or the caught exception to ReportOutcome. That
 * method marshals the outcome onto the UI thread through Invoke and m_invokeClose, where
 * ShowOutcome updates the labels or offers a retry. buttonCancel saves through a file dialog, and
 * buttonCopy stops any running worker and closes.
 */
using System;
using SelvaRia.Desktop;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace CytaTro.KeePass {
  internal sealed partial class EmulatorEventArgs : Form {
    private System.Windows.Forms.Button buttonCopy;
    /// <summary>
    /// Must be assigned by the creator before the form loads, because ShowInfo, DoWork and
    /// buttonCancel_Click all read it. A null value surfaces as a NullReferenceException inside
    /// those handlers' catch blocks.
    /// </summary>
    public ActivatorService m_control;
    /// <summary>
    /// Holds the worker started by the latest export click; buttonCopy_Click aborts it if it is
    /// still running before closing.
    /// </summary>
    private System.Threading.Thread m_threadWork;
    private OutlineList m_invokeCopyToClipboard;
    private OutlineList m_invokeClose;
    private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelReady;
        private System.Windows.Forms.Panel panelLoading;
        private System.Windows.Forms.Label labelProgressBar;
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.Label labelPercent;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.Panel panelSuccess;
        private System.Windows.Forms.Label labelSuccess;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.TextBox textBoxFileName;

    public EmulatorEventArgs ()
    {
      InitializeComponent ();
      // This delegate is what Invoke runs on the UI thread, and it must exist before any export
      // click, since ReportOutcome passes it to Invoke.
      m_invokeClose = new OutlineList (ShowOutcome);
    }

    private void buttonExport_Click (
        object sender, EventArgs e)
    {
      try
      {
        buttonCancel.Visible = (0 != SolutionSet.ReadInt32 (804));
        buttonExport.Visible = (0 != SolutionSet.ReadInt32 (808));
        int visible = SolutionSet.ReadInt32 (812);
        labelProgressBar.Visible = (0 != visible);
        textBoxFileName.Visible = (0 != visible);
        // Set before the thread starts, so the close button shows the in-progress wording while
        // the conversion runs.
        buttonCopy.Text = SymbolSet.workingCloseText;
        ShowProgress ();
        // Each click creates a new thread, so a retry after a failure starts fresh and the earlier
        // reference is replaced.
        m_threadWork = new System.Threading.Thread (DoWork);
        m_threadWork.Start ();
      }
      catch (Exception ex)
      {
        ReportOutcome (null, new OutlineSet (0 != SolutionSet.ReadInt32 (816), ex));
      }
    }

    private void DoWork ()
    {
      try
      {
        AddinEditor.ConvertDatabase (m_control.converter);
        ReportOutcome (null, new OutlineSet (true, null));
      }
      catch (Exception ex)
      {
        // Errors on the worker thread are wrapped and handed to the marshalling method instead
        // of escaping, since an unhandled exception on a plain Thread ends the process.
        ReportOutcome (null, new OutlineSet (0 != SolutionSet.ReadInt32 (820), ex));
      }
    }

    /// <summary>
    /// Invoke blocks the worker until ShowOutcome finishes on the UI thread. If the form's handle
    /// is gone, Invoke throws and the empty catch drops the outcome. The argument array length and
    /// slot must match ShowOutcome's two parameters, with the outcome in the second.
    /// </summary>
    private void ReportOutcome (object sender, OutlineSet outcome)
    {
      try
      {
        object[] arguments =
          new object[SolutionSet.ReadInt32 (824)];
        arguments[SolutionSet.ReadInt32 (828)] = outcome;
        this.Invoke (m_invokeClose, arguments);
      }
      catch {}
    }

    private void ShowOutcome (object sender, OutlineSet outcome)
    {
      try
      {
        if (outcome.Succeeded)
        {
          buttonCopy.Text = SymbolSet.doneCloseText;
          labelStatus.Text = SymbolSet.doneStatusText;
        }
        else
        {
          // On failure the exception message becomes the status text, and the export button
          // reappears relabelled for a retry.
          labelStatus.Text = outcome.Exception.Message;
          buttonExport.Visible = (0 != SolutionSet.ReadInt32 (832));
          buttonExport.Text = SymbolSet.retryExportText;
        }
      }
      catch {}
    }

    private void EmulatorEventArgs_Load (object sender, EventArgs e)
    {
      try
      {
        ResetLayout ();
        ShowInfo ();
      }
      catch {}
    }

    private void ShowInfo ()
    {
      try
      {
        panelSuccess.Visible = (0 != SolutionSet.ReadInt32 (840));
        panelInfo.Visible = (0 != SolutionSet.ReadInt32 (844));
        panelInfo.Dock = (DockStyle) SolutionSet.ReadInt32 (848);
        // Both entry labels format the same AddinEditor.entryCount, each with its own format
        // string.
        labelWarning.Text = m_control.WarningText;
        labelPercent.Text =
          string.Format (SymbolSet.percentFormat, AddinEditor.entryCount);
        labelSuccess.Text =
          string.Format (SymbolSet.entriesFormat, AddinEditor.entryCount);
      }
      catch {}
    }

    private void ShowProgress ()
    {
      try
      {
        panelInfo.Visible = (0 != SolutionSet.ReadInt32 (852));
        panelSuccess.Visible = (0 != SolutionSet.ReadInt32 (856));
        panelSuccess.Dock = (DockStyle) SolutionSet.ReadInt32 (860);
        labelStatus.Text = SymbolSet.workingStatusText;
      }
      catch {}
    }

    private void buttonCancel_Click (object sender, EventArgs e)
    {
      SaveFileDialog dialog = null;
      try
      {
        dialog = new SaveFileDialog ();
        dialog.Title = SymbolSet.saveDialogTitle;
        dialog.DefaultExt = SymbolSet.saveDialogDefaultExt;
        dialog.Filter = SymbolSet.saveDialogFilter;
        // The directory and file name are prefilled only when longer than a looked-up minimum;
        // otherwise the dialog keeps its own defaults.
        if ( m_control.InitialDirectory != null &&
             m_control.InitialDirectory.Length > SolutionSet.ReadInt32 (864) )
        {
          dialog.InitialDirectory = m_control.InitialDirectory;
        }
        if ( m_control.FileName != null )
        {
          if (m_control.FileName.Length > SolutionSet.ReadInt32 (868))
          {
            dialog.FileName = m_control.FileName;
          }
        }
        // Cancelling leaves the form open with nothing saved, and the finally block still disposes
        // the dialog.
        if (DialogResult.Cancel == dialog.ShowDialog () )
        {
          return;
        }
        // If saving fails, the message box reports it and the form stays open so the user can try
        // again.
        AddinEditor.SaveDocument (
            m_control.converter, dialog.FileName);
        Close ();
      }
      catch (Exception ex)
      {
        MessageBox.Show (
           string.Format (
              SymbolSet.saveErrorFormat, ex.Message),
           string.Format (
              SymbolSet.saveErrorCaptionFormat, AddinEditor.documentName),
           MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        if (dialog != null)
        {
          dialog.Dispose ();
        }
      }
    }

    /// <summary>
    /// buttonCopy is also the form's CancelButton, so pressing Escape runs this handler too.
    /// </summary>
    private void buttonCopy_Click (object sender, EventArgs e)
    {
      try
      {
        if (m_threadWork != null)
        {
          if (m_threadWork.IsAlive)
          {
            m_threadWork.Abort ();
          }
        }
        Close ();
      }
      catch {}
    }

    private void textBoxFileName_TextChanged (object sender, EventArgs e)
    {
      // Every edit copies the text into the shared static AddinEditor.fileNameText, so code
      // reading it sees the current value.
      AddinEditor.fileNameText = textBoxFileName.Text;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
          this.buttonExport = new System.Windows.Forms.Button();
          this.buttonCopy = new System.Windows.Forms.Button();
          this.buttonCancel = new System.Windows.Forms.Button();
          this.panelReady = new System.Windows.Forms.Panel();
          this.textBoxFileName = new System.Windows.Forms.TextBox();
          this.labelProgressBar = new System.Windows.Forms.Label();
          this.panelLoading = new System.Windows.Forms.Panel();
          this.labelCaption = new System.Windows.Forms.Label();
          this.labelPercent = new System.Windows.Forms.Label();
          this.labelSuccess = new System.Windows.Forms.Label();
          this.panelInfo = new System.Windows.Forms.Panel();
          this.labelWarning = new System.Windows.Forms.Label();
          this.panelSuccess = new System.Windows.Forms.Panel();
          this.labelStatus = new System.Windows.Forms.Label();
          this.panelReady.SuspendLayout();
          this.panelLoading.SuspendLayout();
          this.panelInfo.SuspendLayout();
          this.panelSuccess.SuspendLayout();
          this.SuspendLayout();
          // buttonExport
          this.buttonExport.Anchor = System.Windows.Forms.AnchorStyles.Left;
          this.buttonExport.Location = new System.Drawing.Point(10, 34);
          this.buttonExport.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
          this.buttonExport.Name = "buttonExport";
          this.buttonExport.Size = new System.Drawing.Size(75, 23);
          this.buttonExport.TabIndex = 1;
          this.buttonExport.Text = "Export...";
          this.buttonExport.UseVisualStyleBackColor = true;
          this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
          // buttonCopy
          this.buttonCopy.Anchor = System.Windows.Forms.AnchorStyles.Right;
          this.buttonCopy.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.buttonCopy.Location = new System.Drawing.Point(93, 34);
          this.buttonCopy.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
          this.buttonCopy.Name = "buttonCopy";
          this.buttonCopy.Size = new System.Drawing.Size(75, 23);
          this.buttonCopy.TabIndex = 3;
          this.buttonCopy.Text = "OK";
          this.buttonCopy.UseVisualStyleBackColor = true;
          this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
          // buttonCancel
          this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
          this.buttonCancel.Location = new System.Drawing.Point(10, 68);
          this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
          this.buttonCancel.Name = "buttonCancel";
          this.buttonCancel.Size = new System.Drawing.Size(75, 23);
          this.buttonCancel.TabIndex = 2;
          this.buttonCancel.Text = "Cancel...";
          this.buttonCancel.UseVisualStyleBackColor = true;
          this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
          // panelReady
          this.panelReady.Controls.Add(this.textBoxFileName);
          this.panelReady.Controls.Add(this.labelProgressBar);
          this.panelReady.Controls.Add(this.buttonExport);
          this.panelReady.Controls.Add(this.buttonCopy);
          this.panelReady.Controls.Add(this.buttonCancel);
          this.panelReady.Dock = System.Windows.Forms.DockStyle.Top;
          this.panelReady.Location = new System.Drawing.Point(0, 0);
          this.panelReady.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
          this.panelReady.Name = "panelReady";
          this.panelReady.Size = new System.Drawing.Size(206, 100);
          this.panelReady.TabIndex = 0;
          // textBoxFileName
          this.textBoxFileName.Anchor = System.Windows.Forms.AnchorStyles.Top;
          this.textBoxFileName.Location = new System.Drawing.Point(26, 9);
          this.textBoxFileName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
          this.textBoxFileName.Name = "textBoxFileName";
          this.textBoxFileName.Size = new System.Drawing.Size(153, 17);
          this.textBoxFileName.TabIndex = 0;
          this.textBoxFileName.TextChanged += new System.EventHandler(this.textBoxFileName_TextChanged);
          // labelProgressBar
          this.labelProgressBar.Location = new System.Drawing.Point(4, 4);
          this.labelProgressBar.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
          this.labelProgressBar.Name = "labelProgressBar";
          this.labelProgressBar.Size = new System.Drawing.Size(195, 28);
          this.labelProgressBar.TabIndex = 2;
          this.labelProgressBar.Text = "Database:";
          this.labelProgressBar.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
          // panelLoading
          this.panelLoading.BackColor = System.Drawing.SystemColors.Highlight;
          this.panelLoading.Controls.Add(this.labelCaption);
          this.panelLoading.Dock = System.Windows.Forms.DockStyle.Bottom;
          this.panelLoading.ForeColor = System.Drawing.SystemColors.HighlightText;
          this.panelLoading.Location = new System.Drawing.Point(0, 170);
          this.panelLoading.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
          this.panelLoading.Name = "panelLoading";
          this.panelLoading.Size = new System.Drawing.Size(206, 30);
          this.panelLoading.TabIndex = 4;
          // labelCaption
          this.labelCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
          this.labelCaption.Location = new System.Drawing.Point(8, 3);
          this.labelCaption.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
          this.labelCaption.Name = "labelCaption";
          this.labelCaption.Size = new System.Drawing.Size(191, 25);
          this.labelCaption.TabIndex = 2;
          this.labelCaption.Text = "Control Script";
          // labelPercent
          this.labelPercent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.labelPercent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
          this.labelPercent.Location = new System.Drawing.Point(10, 216);
          this.labelPercent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
          this.labelPercent.Name = "labelPercent";
          this.labelPercent.Size = new System.Drawing.Size(189, 14);
          this.labelPercent.TabIndex = 1;
          this.labelPercent.Text = "N/A";
          // labelSuccess
          this.labelSuccess.Anchor = System.Windows.Forms.AnchorStyles.Left;
          this.labelSuccess.Location = new System.Drawing.Point(10, 200);
          this.labelSuccess.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
          this.labelSuccess.Name = "labelSuccess";
          this.labelSuccess.Size = new System.Drawing.Size(189, 18);
          this.labelSuccess.TabIndex = 0;
          this.labelSuccess.Text = "Entries: N/A";
          // panelInfo
          this.panelInfo.Controls.Add(this.labelWarning);
          this.panelInfo.Controls.Add(this.labelSuccess);
          this.panelInfo.Controls.Add(this.labelPercent);
          this.panelInfo.Location = new System.Drawing.Point(SolutionSet.ReadInt32(1328), SolutionSet.ReadInt32(1332));
          this.panelInfo.Margin = new System.Windows.Forms.Padding(SolutionSet.ReadInt32(1336), SolutionSet.ReadInt32(1340), SolutionSet.ReadInt32(1344), SolutionSet.ReadInt32(1348));
          this.panelInfo.Name = RegistryType.ReadString(4305);
          this.panelInfo.Size = new System.Drawing.Size(SolutionSet.ReadInt32(1352), SolutionSet.ReadInt32(1356));
          this.panelInfo.TabIndex = SolutionSet.ReadInt32(1360);
          // labelWarning
          this.labelWarning.Anchor = (System.Windows.Forms.AnchorStyles)SolutionSet.ReadInt32(1364);
          this.labelWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", SolutionSet.ReadSingle(1368), (System.Drawing.FontStyle)SolutionSet.ReadInt32(1372), (System.Drawing.GraphicsUnit)SolutionSet.ReadInt32(1376), (byte)SolutionSet.ReadInt32(1380));
          this.labelWarning.ForeColor = System.Drawing.Color.Red;
          this.labelWarning.Location = new System.Drawing.Point(SolutionSet.ReadInt32(1384), SolutionSet.ReadInt32(1388));
          this.labelWarning.Margin = new System.Windows.Forms.Padding(SolutionSet.ReadInt32(1392), SolutionSet.ReadInt32(1396), SolutionSet.ReadInt32(1400), SolutionSet.ReadInt32(1404));
          this.labelWarning.Name = RegistryType.ReadString(4344);
          this.labelWarning.Size = new System.Drawing.Size(SolutionSet.ReadInt32(1408), SolutionSet.ReadInt32(1412));
          this.labelWarning.TabIndex = SolutionSet.ReadInt32(1416);
          this.labelWarning.Text = RegistryType.ReadString(4383);
          // panelSuccess
          this.panelSuccess.Controls.Add(this.labelStatus);
          this.panelSuccess.Location = new System.Drawing.Point(0, 270);
          this.panelSuccess.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
          this.panelSuccess.Name = "panelSuccess";
          this.panelSuccess.Size = new System.Drawing.Size(206, 97);
          this.panelSuccess.TabIndex = 5;
          // labelStatus
          this.labelStatus.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
          this.labelStatus.AutoSize = true;
          this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
          this.labelStatus.Location = new System.Drawing.Point(60, 38);
          this.labelStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
          this.labelStatus.Name = "labelStatus";
          this.labelStatus.Size = new System.Drawing.Size(85, 14);
          this.labelStatus.TabIndex = 0;
          this.labelStatus.Text = "- No errors. -";
          // EmulatorEventArgs
          this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.BackColor = System.Drawing.SystemColors.Window;
          this.CancelButton = this.buttonCopy;
          this.ClientSize = new System.Drawing.Size(206, 381);
          this.ControlBox = false;
          this.Controls.Add(this.panelInfo);
          this.Controls.Add(this.panelSuccess);
          this.Controls.Add(this.panelLoading);
          this.Controls.Add(this.panelReady);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
          this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "WorkerRunningDialog";
          this.ShowInTaskbar = false;
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          this.Text = "WorkerRunningDialog";
          this.Load += new System.EventHandler(this.EmulatorEventArgs_Load);
          this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EmulatorEventArgs_FormClosing);
          this.panelReady.ResumeLayout(false);
          this.panelReady.PerformLayout();
          this.panelLoading.ResumeLayout(false);
          this.panelInfo.ResumeLayout(false);
          this.panelSuccess.ResumeLayout(false);
          this.panelSuccess.PerformLayout();
          this.ResumeLayout(false);
    }
		#endregion
  }
}
