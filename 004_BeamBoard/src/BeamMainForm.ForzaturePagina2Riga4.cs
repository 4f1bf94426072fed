/*
 * Each click handler here forces one device on the first synoptic page to a new value over the IPC
 * link. A handler first calls CercaForzatura to check its button and fill btnForcing. It then
 * scans AG_aForzature for the stForzatura whose sNomeTasto equals its own button name and calls
 * TestIpc. Only then does it walk the synoptic's devices for a notificable one whose MatrixLine
 * equals btnForcing.Tag converted to int. The new value either toggles between 0 and 1 or steps
 * through the states counted by nTreStati, and any exception thrown inside a handler's try block
 * is shown in a message box.
 */
#define nod_DEBUG
#define nod_RELEASE
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RalneVo.CncInizialization.v2;
using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;
using Tao.OpenGl;
using RalneVo.CadLibrary.v2;
using RalneVo.DBConf.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.ProgList.v2;
using RalneVo.SelveZo;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Drawing.Imaging;

namespace BeamBoard
{
  /// <summary>
  /// Description of BeamMainForm.
  /// </summary>
  public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
  {
    /// <summary>
    /// Forces the device for button P1R7F7 and passes 1 as the number argument of CercaForzatura,
    /// where every other handler here passes 2 or 3.
    /// </summary>
    private void btnTastiFunNewP1R7F7_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        // CercaForzatura gets btnForcing by ref, and every later step reads btnForcing.Tag as the
        // matrix line, so whatever the call leaves there picks the device; a false result ends the
        // click with nothing sent.
        if (this.CercaForzatura("btnTastiFunNewP1R7F7", 1, ref this.btnForcing) == false) return;
        if ((this.btnForcing.Tag as string) == "") return;

        // Starts from a fresh record so that an empty AG_aForzature still leaves rstF with a value
        // for the checks further down.
        stForzatura rstF = new stForzatura();

        // Linear scan that stops at the first entry whose sNomeTasto matches; if the list holds
        // duplicates, later entries for the same button are never used.
        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunNewP1R7F7")
          {
            break;
          }
        }
        // When nothing matched, the loop leaves rstF holding the last element it read, so it is
        // replaced by a fresh record, and the forcing then follows whatever nTreStati that fresh
        // record carries.
        if (rstF.sNomeTasto != "btnTastiFunNewP1R7F7") rstF = new stForzatura();

        // The IPC check comes after the lookup; when it fails, the handler returns without a
        // message and nothing is sent.
        if (TestIpc() == false) return;

        // Only the first synoptic page is searched, so devices held by other pages are never
        // forced from this handler.
        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          // Devices that are not notificable are skipped entirely: they are neither forced nor
          // reported.
          if (opDevice.Notificable)
          {
            // The user's current password level must be at least the device's own level; otherwise
            // the else-if branch below may report it.
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              // The Tag is converted again for each device; a non-numeric Tag raises
              // FormatException here, which the catch at the end shows.
              if (opDevice.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }
              double ForzaValore = 0;

              // An nTreStati of 0 selects a two-state toggle: a current value whose text is
              // exactly "1" is forced to 0, and any other value, such as 0 or 2, is forced to 1.
              if (rstF.nTreStati == 0)
              {
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                // Multi-state stepping, worked with nTreStati 2: value 0 sends 1, value 1 sends 2,
                // value 2 sends 3, and value 5 sends 0.
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                // The bound is inclusive, so a value equal to nTreStati still matches and is sent
                // as nTreStati + 1, while a negative value matches nothing and leaves ForzaValore
                // at 0.
                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }
              // The value goes to the device's own MatrixLine, which the check above has already
              // made equal to the Tag number.
              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              // Only the first matching device with enough password level is forced, because this
              // break ends the device scan.
              break;
            }
            else if (opDevice.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
            {
              // No break follows this message, so the scan goes on, and a later device on the same
              // line whose level the user does meet can still be forced after the warning.
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure in the steps above, including a bad conversion or cast, ends the click with
        // only the exception text shown.
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P1R4F2 with number argument 2; with no empty-Tag guard here, an
    /// empty Tag string reaches Convert.ToInt32 and its FormatException ends in the catch.
    /// </summary>
    private void btnTastiFunP1R4F2_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (this.CercaForzatura("btnTastiFunP1R4F2", 2, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP1R4F2")
          {
            break;
          }
        }
        // A scan that found no match leaves the last list entry in rstF, so this line swaps it for
        // a fresh record instead of borrowing another button's settings.
        if (rstF.sNomeTasto != "btnTastiFunP1R4F2") rstF = new stForzatura();

        if (TestIpc() == false) return;

        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          if (opDevice.Notificable)
          {
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              if (opDevice.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              // Toggle path, worked example: a current value of 0 sends 1, and the next click then
              // reads 1 and sends 0.
              if (rstF.nTreStati == 0)
              {
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                // Worked with nTreStati 1: value 0 sends 1, value 1 sends 2, and value 3 sends 0
                // because the check above set it and the loop finds no match.
                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              break;
            }
            else if (opDevice.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
            {
              // The message text and caption come from the synoptic's language table, picked by
              // the msg enumeration values cast to int.
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P1R4F3, passing 2 as the number argument.
    /// </summary>
    private void btnTastiFunP1R4F3_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (this.CercaForzatura("btnTastiFunP1R4F3", 2, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP1R4F3")
          {
            break;
          }
        }
        if (rstF.sNomeTasto != "btnTastiFunP1R4F3") rstF = new stForzatura();

        // A false TestIpc ends the click silently, after the record lookup is already done.
        if (TestIpc() == false) return;

        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          if (opDevice.Notificable)
          {
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              if (opDevice.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              // The toggle compares text, so it depends on d.Value.ToString() giving exactly "1";
              // a boxed double 1.0 also prints as "1" and is switched off.
              if (rstF.nTreStati == 0)
              {
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              // Leaving the loop here means at most one SendDeviceValue call per click.
              break;
            }
            else if (opDevice.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
            {
              // Reached only for a notificable device on the forced line whose PassLevel is above
              // the current PasswordLevel.
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P1R4F4, passing 2 as the number argument.
    /// </summary>
    private void btnTastiFunP1R4F4_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (this.CercaForzatura("btnTastiFunP1R4F4", 2, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP1R4F4")
          {
            break;
          }
        }
        if (rstF.sNomeTasto != "btnTastiFunP1R4F4") rstF = new stForzatura();

        if (TestIpc() == false) return;

        // The cast requires synoptics[0] to be a SynopticPage; any other entry type throws
        // InvalidCastException, which the catch reports.
        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          if (opDevice.Notificable)
          {
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              if (opDevice.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              if (rstF.nTreStati == 0)
              {
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                // Worked with nTreStati 3: value 4 sets ForzaValore to 0 here, the loop over 0 to
                // 3 finds no match, and 0 is sent.
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              // Reached only after both the password check and the line match have passed; the
              // value is sent at once, with no confirmation step.
              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              break;
            }
            else if (opDevice.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
            {
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P1R4F5, passing 2 as the number argument.
    /// </summary>
    private void btnTastiFunP1R4F5_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (this.CercaForzatura("btnTastiFunP1R4F5", 2, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP1R4F5")
          {
            break;
          }
        }
        // An empty AG_aForzature also ends here with a fresh record, since the loop body never
        // ran.
        if (rstF.sNomeTasto != "btnTastiFunP1R4F5") rstF = new stForzatura();

        if (TestIpc() == false) return;

        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          // The notificable flag is tested before the password level, so a non-notificable device
          // on the forced line produces no warning at all.
          if (opDevice.Notificable)
          {
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              if (opDevice.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              if (rstF.nTreStati == 0)
              {
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                // Worked with nTreStati 4: value 4 still matches because the bound is inclusive,
                // and 5 is sent.
                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              break;
            }
            else if (opDevice.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
            {
              // A separate warning appears for each notificable device on the forced line whose
              // level is too high.
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P1R4F6, passing 2 as the number argument.
    /// </summary>
    private void btnTastiFunP1R4F6_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Unlike button P1R7F7's handler, this one does not test for an empty Tag before the
        // conversions below.
        if (this.CercaForzatura("btnTastiFunP1R4F6", 2, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP1R4F6")
          {
            break;
          }
        }
        if (rstF.sNomeTasto != "btnTastiFunP1R4F6") rstF = new stForzatura();

        if (TestIpc() == false) return;

        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          if (opDevice.Notificable)
          {
            // The comparison is greater-or-equal, so a user whose PasswordLevel equals the
            // device's PassLevel may force it.
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              if (opDevice.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              if (rstF.nTreStati == 0)
              {
                // Only the exact text "1" counts as on: a value of 2 is forced to 1, not 0.
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              // The device's own MatrixLine is sent, not the converted Tag, though the line check
              // makes them equal.
              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              break;
            }
            else if (opDevice.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
            {
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P1R4F7, passing 2 as the number argument.
    /// </summary>
    private void btnTastiFunP1R4F7_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (this.CercaForzatura("btnTastiFunP1R4F7", 2, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP1R4F7")
          {
            break;
          }
        }
        // Falls back to a fresh record whenever the scan ended on an entry with another name.
        if (rstF.sNomeTasto != "btnTastiFunP1R4F7") rstF = new stForzatura();

        if (TestIpc() == false) return;

        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          if (opDevice.Notificable)
          {
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              // Devices on other lines are passed over here without any password check or message.
              if (opDevice.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              if (rstF.nTreStati == 0)
              {
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                // Values above nTreStati wrap to 0, starting the cycle again from the first state.
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              // The device scan ends after the first send, so devices later in synoptDevices are
              // never reached.
              break;
            }
            else if (opDevice.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
            {
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P2R1F2, passing 2 as the number argument.
    /// </summary>
    private void btnTastiFunP2R1F2_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (this.CercaForzatura("btnTastiFunP2R1F2", 2, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP2R1F2")
          {
            break;
          }
        }
        if (rstF.sNomeTasto != "btnTastiFunP2R1F2") rstF = new stForzatura();

        // Checked before touching synoptics, so a failed IPC test also avoids the page cast and
        // the device scan.
        if (TestIpc() == false) return;

        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          if (opDevice.Notificable)
          {
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              if (opDevice.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              if (rstF.nTreStati == 0)
              {
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                // Worked with nTreStati 2 and value 1: i = 0 misses, i = 1 matches, and 2 is sent.
                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              break;
            }
            else if (opDevice.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
            {
              // The message box is owned by ParentForm, and the handler waits until the user
              // closes it before scanning further devices.
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P2R1F3, passing 2 as the number argument.
    /// </summary>
    private void btnTastiFunP2R1F3_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (this.CercaForzatura("btnTastiFunP2R1F3", 2, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP2R1F3")
          {
            break;
          }
        }
        // Keeps rstF tied to this button: a record from another button is never used for the
        // forcing.
        if (rstF.sNomeTasto != "btnTastiFunP2R1F3") rstF = new stForzatura();

        if (TestIpc() == false) return;

        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          if (opDevice.Notificable)
          {
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              if (opDevice.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              // Which branch runs depends only on the record's nTreStati, not on the device, so
              // one button's setting governs every device it reaches.
              if (rstF.nTreStati == 0)
              {
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              // Sends the computed state through the page's IPC object for this matrix line.
              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              break;
            }
            else if (opDevice.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
            {
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P2R1F4, passing 2 as the number argument.
    /// </summary>
    private void btnTastiFunP2R1F4_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (this.CercaForzatura("btnTastiFunP2R1F4", 2, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP2R1F4")
          {
            break;
          }
        }
        if (rstF.sNomeTasto != "btnTastiFunP2R1F4") rstF = new stForzatura();

        if (TestIpc() == false) return;

        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          if (opDevice.Notificable)
          {
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              if (opDevice.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              if (rstF.nTreStati == 0)
              {
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                // Worked with nTreStati 5 and value 7: 7 exceeds 5, so 0 is sent.
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              break;
            }
            else if (opDevice.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
            {
              // The warning only reports the level problem; nothing is sent to this device.
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P2R1F5, passing 2 as the number argument.
    /// </summary>
    private void btnTastiFunP2R1F5_Pagina2_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (this.CercaForzatura("btnTastiFunP2R1F5", 2, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP2R1F5")
          {
            break;
          }
        }
        if (rstF.sNomeTasto != "btnTastiFunP2R1F5") rstF = new stForzatura();

        if (TestIpc() == false) return;

        // Takes the first entry of synoptics; an empty synoptics collection throws here and the
        // catch shows the message.
        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          if (opDevice.Notificable)
          {
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              if (opDevice.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              if (rstF.nTreStati == 0)
              {
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                // The first i equal to the current value wins, and the break stops the loop as
                // soon as it is found.
                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              // This send happens at most once per click, because of the break that follows.
              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              break;
            }
            else if (opDevice.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
            {
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }
    /// <summary>
    /// Forces the device for button P1R1F3 and passes 3 as the number argument of CercaForzatura.
    /// </summary>
    private void btnTastiFunP1R1F3_Pagina3_Click(object sender, System.EventArgs e)
    {
      try
      {
        if (this.CercaForzatura("btnTastiFunP1R1F3", 3, ref this.btnForcing) == false) return;
        stForzatura rstF = new stForzatura();

        for (int i = 0; i < AG_aForzature.Count; i++)
        {
          rstF = (stForzatura)this.AG_aForzature[i];

          if (rstF.sNomeTasto == "btnTastiFunP1R1F3")
          {
            break;
          }
        }
        // As in the handlers above, an unmatched scan is reset to a fresh record before any state
        // is computed.
        if (rstF.sNomeTasto != "btnTastiFunP1R1F3") rstF = new stForzatura();

        if (TestIpc() == false) return;

        SynopticPage synPage = (SynopticPage)this._devicesAndMsg.synoptics[0];

        foreach (DeviceStruct d in synPage.digitalSynoptic1.synoptDevices)
        {
          Device opDevice = d.Device;
          if (opDevice.Notificable)
          {
            if (synPage.synoptic.PasswordLevel >= opDevice.PassLevel)
            {
              if (opDevice.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
              {
                continue;
              }

              double ForzaValore = 0;

              if (rstF.nTreStati == 0)
              {
                // Worked example: a device reading 0 is sent 1 and one reading 1 is sent 0.
                if (d.Value.ToString() == "1")
                  ForzaValore = 0;
                else
                  ForzaValore = 1;
              }
              else
              {
                if ((int)d.Value > rstF.nTreStati)
                  ForzaValore = 0;

                for (int i = 0; i <= rstF.nTreStati; i++)
                {
                  if ((int)d.Value == i)
                  {
                    ForzaValore = i + 1;
                    break;
                  }
                }
              }

              // The computed state is sent to the matched device's matrix line.
              synPage.mod.ipc.SendDeviceValue(opDevice.MatrixLine, ForzaValore);
              break;
            }
            else if (opDevice.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
            {
              System.Windows.Forms.MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                          synPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Shows only the exception text, with no owner form or caption, and ends the handler.
        MessageBox.Show(ex.Message);
      }
    }
  }
}
