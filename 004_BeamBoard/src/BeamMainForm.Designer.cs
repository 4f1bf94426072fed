using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevComponents.DotNetBar;

using RalneVo.CadLibrary.v2;
using RalneVo.DBConf.v2;
using RalneVo.ProgList.v2;


namespace BeamBoard
{
   public partial class BeamMainForm : Office2007RibbonForm
   {
      private void btnTastiFunNewP1R7F5_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunNewP1R7F5", 1, ref btnForcing))
            {
               return;
            }
            else if ((btnForcing.Tag as string) != "")
            {
               #region Compatibilità vecchie forzature
               for (int j = 0; j < AG_aForzature.Count; j++)
               {
                  lStForzatura = (stForzatura) AG_aForzature[j];
                  if (lStForzatura.sNomeTasto == "btnTastiFunNewP1R7F5")
                     break;
               }
               if (lStForzatura.sNomeTasto != "btnTastiFunNewP1R7F5") lStForzatura = new stForzatura();

               //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
               #endregion


               if (!TestIpc())
                  return;


               lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
               foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
               {
                  RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
                  if (lDevTemp.Notificable)
                     if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                     {
                        if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                           continue;

                        #region Comanda in base allo stato
                        double nNewVal = 0;
                        if (lStForzatura.nTreStati == 0)
                        {
                           if (lDevice.Value.ToString() == "1")
                              nNewVal = 0;
                           else
                              nNewVal = 1;
                        }
                        else if ((int)lDevice.Value > lStForzatura.nTreStati)
                           nNewVal = 0;
                        else {
                           for (int i = 0; i <= lStForzatura.nTreStati; i++)
                           {
                              if ((int)lDevice.Value == i)
                              {
                                 nNewVal = i + 1;
                                 break;
                              }
                           }
                        }
                        #endregion

                        lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                        break;
                     }
                     else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        MessageBox.Show(this.ParentForm,
                                        lPage.synoptic.synLang.GetMessage(6003),
                                        lPage.synoptic.synLang.GetMessage(0),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
               }


            }
         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunNewP1R7F6_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunNewP1R7F6", 1, ref btnForcing))
            {
               return;
            }
            else if ((btnForcing.Tag as string) != "")
            {
               #region Compatibilità vecchie forzature
               for (int j = 0; j < AG_aForzature.Count; j++)
               {
                  lStForzatura = (stForzatura) AG_aForzature[j];
                  if (lStForzatura.sNomeTasto == "btnTastiFunNewP1R7F6")
                     break;
               }
               if (lStForzatura.sNomeTasto != "btnTastiFunNewP1R7F6") lStForzatura = new stForzatura();

               //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
               #endregion


               if (!TestIpc())
                  return;


               lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
               foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
               {
                  RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
                  if (lDevTemp.Notificable)
                     if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                     {
                        if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                           continue;

                        #region Comanda in base allo stato
                        double nNewVal = 0;
                        if (lStForzatura.nTreStati == 0)
                        {
                           if (lDevice.Value.ToString() == "1")
                              nNewVal = 0;
                           else
                              nNewVal = 1;
                        }
                        else if ((int)lDevice.Value > lStForzatura.nTreStati)
                           nNewVal = 0;
                        else {
                           for (int i = 0; i <= lStForzatura.nTreStati; i++)
                           {
                              if ((int)lDevice.Value == i)
                              {
                                 nNewVal = i + 1;
                                 break;
                              }
                           }
                        }
                        #endregion

                        lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                        break;
                     }
                     else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        MessageBox.Show(this.ParentForm,
                                        lPage.synoptic.synLang.GetMessage(6003),
                                        lPage.synoptic.synLang.GetMessage(0),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
               }


            }
         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunNewP1R7F7_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunNewP1R7F7", 1, ref btnForcing))
            {
               return;
            }
            else if ((btnForcing.Tag as string) != "")
            {
               #region Compatibilità vecchie forzature
               for (int j = 0; j < AG_aForzature.Count; j++)
               {
                  lStForzatura = (stForzatura) AG_aForzature[j];
                  if (lStForzatura.sNomeTasto == "btnTastiFunNewP1R7F7")
                     break;
               }
               if (lStForzatura.sNomeTasto != "btnTastiFunNewP1R7F7") lStForzatura = new stForzatura();

               //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
               #endregion


               if (!TestIpc())
                  return;


               lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
               foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
               {
                  RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
                  if (lDevTemp.Notificable)
                     if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                     {
                        if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                           continue;

                        #region Comanda in base allo stato
                        double nNewVal = 0;
                        if (lStForzatura.nTreStati == 0)
                        {
                           if (lDevice.Value.ToString() == "1")
                              nNewVal = 0;
                           else
                              nNewVal = 1;
                        }
                        else if ((int)lDevice.Value > lStForzatura.nTreStati)
                           nNewVal = 0;
                        else {
                           for (int i = 0; i <= lStForzatura.nTreStati; i++)
                           {
                              if ((int)lDevice.Value == i)
                              {
                                 nNewVal = i + 1;
                                 break;
                              }
                           }
                        }
                        #endregion

                        lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                        break;
                     }
                     else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        MessageBox.Show(this.ParentForm,
                                        lPage.synoptic.synLang.GetMessage(6003),
                                        lPage.synoptic.synLang.GetMessage(0),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
               }


            }
         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunP1R4F2_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunP1R4F2", 3, ref btnForcing))
            {
               return;
            }

            #region Compatibilità vecchie forzature
            for (int j = 0; j < AG_aForzature.Count; j++)
            {
               lStForzatura = (stForzatura) AG_aForzature[j];
               if (lStForzatura.sNomeTasto == "btnTastiFunP1R4F2")
                  break;
            }
            if (lStForzatura.sNomeTasto != "btnTastiFunP1R4F2") lStForzatura = new stForzatura();

            //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
            #endregion


            if (!TestIpc())
               return;


            lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
            foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
            {
               RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
               if (lDevTemp.Notificable)
                  if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                  {
                     if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                        continue;
                     #region Comanda in base allo stato
                     double nNewVal = 0;
                     if (lStForzatura.nTreStati == 0)
                     {
                        if (lDevice.Value.ToString() == "1")
                           nNewVal = 0;
                        else
                           nNewVal = 1;
                     }
                     else if ((int)lDevice.Value > lStForzatura.nTreStati)
                        nNewVal = 0;
                     else
                     {
                        for (int i = 0; i <= lStForzatura.nTreStati; i++)
                        {
                           if ((int)lDevice.Value == i)
                           {
                              nNewVal = i + 1;
                              break;
                           }
                        }
                     }
                     #endregion

                     lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                     break;
                  }
                  else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                     MessageBox.Show(this.ParentForm,
                                     lPage.synoptic.synLang.GetMessage(6003),
                                     lPage.synoptic.synLang.GetMessage(0),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Exclamation);
            }




         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunP1R4F3_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunP1R4F3", 3, ref btnForcing))
            {
               return;
            }

            #region Compatibilità vecchie forzature
            for (int j = 0; j < AG_aForzature.Count; j++)
            {
               lStForzatura = (stForzatura) AG_aForzature[j];
               if (lStForzatura.sNomeTasto == "btnTastiFunP1R4F3")
                  break;
            }
            if (lStForzatura.sNomeTasto != "btnTastiFunP1R4F3") lStForzatura = new stForzatura();

            //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
            #endregion


            if (!TestIpc())
               return;

            lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
            foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
            {
               RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
               if (lDevTemp.Notificable)
                  if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                  {
                     if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                        continue;

                     #region Comanda in base allo stato
                     double nNewVal = 0;
                     if (lStForzatura.nTreStati == 0)
                     {
                        if (lDevice.Value.ToString() == "1")
                           nNewVal = 0;
                        else
                           nNewVal = 1;
                     }
                     else if ((int)lDevice.Value > lStForzatura.nTreStati)
                        nNewVal = 0;
                     else
                     {
                        for (int i = 0; i <= lStForzatura.nTreStati; i++)
                        {
                           if ((int)lDevice.Value == i)
                           {
                              nNewVal = i + 1;
                              break;
                           }
                        }
                     }
                     #endregion

                     lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                     break;
                  }
                  else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                     MessageBox.Show(this.ParentForm,
                                     lPage.synoptic.synLang.GetMessage(6003),
                                     lPage.synoptic.synLang.GetMessage(0),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Exclamation);
            }



         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunP1R4F4_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunP1R4F4", 3, ref btnForcing))
            {
               return;
            }

            #region Compatibilità vecchie forzature
            for (int j = 0; j < AG_aForzature.Count; j++)
            {
               lStForzatura = (stForzatura) AG_aForzature[j];
               if (lStForzatura.sNomeTasto == "btnTastiFunP1R4F4")
                  break;
            }
            if (lStForzatura.sNomeTasto != "btnTastiFunP1R4F4") lStForzatura = new stForzatura();

            //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
            #endregion


            if (!TestIpc())
               return;

            lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
            foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
            {
               RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
               if (lDevTemp.Notificable)
                  if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                  {
                     if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                        continue;

                     #region Comanda in base allo stato
                     double nNewVal = 0;
                     if (lStForzatura.nTreStati == 0)
                     {
                        if (lDevice.Value.ToString() == "1")
                           nNewVal = 0;
                        else
                           nNewVal = 1;
                     }
                     else if ((int)lDevice.Value > lStForzatura.nTreStati)
                        nNewVal = 0;
                     else
                     {
                        for (int i = 0; i <= lStForzatura.nTreStati; i++)
                        {
                           if ((int)lDevice.Value == i)
                           {
                              nNewVal = i + 1;
                              break;
                           }
                        }
                     }
                     #endregion

                     lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                     break;
                  }
                  else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                     MessageBox.Show(this.ParentForm,
                                     lPage.synoptic.synLang.GetMessage(6003),
                                     lPage.synoptic.synLang.GetMessage(0),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Exclamation);
            }




         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunP1R4F5_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunP1R4F5", 3, ref btnForcing))
            {
               return;
            }

            #region Compatibilità vecchie forzature
            for (int j = 0; j < AG_aForzature.Count; j++)
            {
               lStForzatura = (stForzatura) AG_aForzature[j];
               if (lStForzatura.sNomeTasto == "btnTastiFunP1R4F5")
                  break;
            }
            if (lStForzatura.sNomeTasto != "btnTastiFunP1R4F5") lStForzatura = new stForzatura();

            //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
            #endregion


            if (!TestIpc())
               return;

            lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
            foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
            {
               RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
               if (lDevTemp.Notificable)
                  if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                  {
                     if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                        continue;

                     #region Comanda in base allo stato
                     double nNewVal = 0;
                     if (lStForzatura.nTreStati == 0)
                     {
                        if (lDevice.Value.ToString() == "1")
                           nNewVal = 0;
                        else
                           nNewVal = 1;
                     }
                     else if ((int)lDevice.Value > lStForzatura.nTreStati)
                        nNewVal = 0;
                     else
                     {
                        for (int i = 0; i <= lStForzatura.nTreStati; i++)
                        {
                           if ((int)lDevice.Value == i)
                           {
                              nNewVal = i + 1;
                              break;
                           }
                        }
                     }
                     #endregion

                     lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                     break;
                  }
                  else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                     MessageBox.Show(this.ParentForm,
                                     lPage.synoptic.synLang.GetMessage(6003),
                                     lPage.synoptic.synLang.GetMessage(0),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Exclamation);
            }




         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunP1R4F6_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunP1R4F6", 3, ref btnForcing))
            {
               return;
            }

            #region Compatibilità vecchie forzature
            for (int j = 0; j < AG_aForzature.Count; j++)
            {
               lStForzatura = (stForzatura) AG_aForzature[j];
               if (lStForzatura.sNomeTasto == "btnTastiFunP1R4F6")
                  break;
            }
            if (lStForzatura.sNomeTasto != "btnTastiFunP1R4F6") lStForzatura = new stForzatura();

            //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
            #endregion


            if (!TestIpc())
               return;

            lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
            foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
            {
               RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
               if (lDevTemp.Notificable)
                  if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                  {
                     if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                        continue;

                     #region Comanda in base allo stato
                     double nNewVal = 0;
                     if (lStForzatura.nTreStati == 0)
                     {
                        if (lDevice.Value.ToString() == "1")
                           nNewVal = 0;
                        else
                           nNewVal = 1;
                     }
                     else if ((int)lDevice.Value > lStForzatura.nTreStati)
                        nNewVal = 0;
                     else
                     {
                        for (int i = 0; i <= lStForzatura.nTreStati; i++)
                        {
                           if ((int)lDevice.Value == i)
                           {
                              nNewVal = i + 1;
                              break;
                           }
                        }
                     }
                     #endregion

                     lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                     break;
                  }
                  else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                     MessageBox.Show(this.ParentForm,
                                     lPage.synoptic.synLang.GetMessage(6003),
                                     lPage.synoptic.synLang.GetMessage(0),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Exclamation);
            }




         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunP1R4F7_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunP1R4F7", 3, ref btnForcing))
            {
               return;
            }

            #region Compatibilità vecchie forzature
            for (int j = 0; j < AG_aForzature.Count; j++)
            {
               lStForzatura = (stForzatura) AG_aForzature[j];
               if (lStForzatura.sNomeTasto == "btnTastiFunP1R4F7")
                  break;
            }
            if (lStForzatura.sNomeTasto != "btnTastiFunP1R4F7") lStForzatura = new stForzatura();

            //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
            #endregion


            if (!TestIpc())
               return;

            lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
            foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
            {
               RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
               if (lDevTemp.Notificable)
                  if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                  {
                     if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                        continue;

                     #region Comanda in base allo stato
                     double nNewVal = 0;
                     if (lStForzatura.nTreStati == 0)
                     {
                        if (lDevice.Value.ToString() == "1")
                           nNewVal = 0;
                        else
                           nNewVal = 1;
                     }
                     else if ((int)lDevice.Value > lStForzatura.nTreStati)
                        nNewVal = 0;
                     else
                     {
                        for (int i = 0; i <= lStForzatura.nTreStati; i++)
                        {
                           if ((int)lDevice.Value == i)
                           {
                              nNewVal = i + 1;
                              break;
                           }
                        }
                     }
                     #endregion

                     lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                     break;
                  }
                  else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                     MessageBox.Show(this.ParentForm,
                                     lPage.synoptic.synLang.GetMessage(6003),
                                     lPage.synoptic.synLang.GetMessage(0),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Exclamation);
            }




         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunP2R1F2_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunP2R1F2", 3, ref btnForcing))
            {
               return;
            }

            #region Compatibilità vecchie forzature
            for (int j = 0; j < AG_aForzature.Count; j++)
            {
               lStForzatura = (stForzatura) AG_aForzature[j];
               if (lStForzatura.sNomeTasto == "btnTastiFunP2R1F2")
                  break;
            }
            if (lStForzatura.sNomeTasto != "btnTastiFunP2R1F2") lStForzatura = new stForzatura();

            //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
            #endregion


            if (!TestIpc())
               return;


            lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
            foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
            {
               RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
               if (lDevTemp.Notificable)
                  if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                  {
                     if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                        continue;

                     #region Comanda in base allo stato
                     double nNewVal = 0;
                     if (lStForzatura.nTreStati == 0)
                     {
                        if (lDevice.Value.ToString() == "1")
                           nNewVal = 0;
                        else
                           nNewVal = 1;
                     }
                     else if ((int)lDevice.Value > lStForzatura.nTreStati)
                        nNewVal = 0;
                     else
                     {
                        for (int i = 0; i <= lStForzatura.nTreStati; i++)
                        {
                           if ((int)lDevice.Value == i)
                           {
                              nNewVal = i + 1;
                              break;
                           }
                        }
                     }
                     #endregion

                     lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                     break;
                  }
                  else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                     MessageBox.Show(this.ParentForm,
                                     lPage.synoptic.synLang.GetMessage(6003),
                                     lPage.synoptic.synLang.GetMessage(0),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Exclamation);
            }


         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunP2R1F3_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunP2R1F3", 3, ref btnForcing))
            {
               return;
            }

            #region Compatibilità vecchie forzature
            for (int j = 0; j < AG_aForzature.Count; j++)
            {
               lStForzatura = (stForzatura) AG_aForzature[j];
               if (lStForzatura.sNomeTasto == "btnTastiFunP2R1F3")
                  break;
            }
            if (lStForzatura.sNomeTasto != "btnTastiFunP2R1F3") lStForzatura = new stForzatura();

            //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
            #endregion


            if (!TestIpc())
               return;

            lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
            foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
            {
               RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
               if (lDevTemp.Notificable)
                  if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                  {
                     if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                        continue;

                     #region Comanda in base allo stato
                     double nNewVal = 0;
                     if (lStForzatura.nTreStati == 0)
                     {
                        if (lDevice.Value.ToString() == "1")
                           nNewVal = 0;
                        else
                           nNewVal = 1;
                     }
                     else if ((int)lDevice.Value > lStForzatura.nTreStati)
                        nNewVal = 0;
                     else
                     {
                        for (int i = 0; i <= lStForzatura.nTreStati; i++)
                        {
                           if ((int)lDevice.Value == i)
                           {
                              nNewVal = i + 1;
                              break;
                           }
                        }
                     }
                     #endregion

                     lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                     break;
                  }
                  else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                     MessageBox.Show(this.ParentForm,
                                     lPage.synoptic.synLang.GetMessage(6003),
                                     lPage.synoptic.synLang.GetMessage(0),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Exclamation);
            }

         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
      private void btnTastiFunP2R1F4_Pagina3_Click(object sender, EventArgs e)
      {
         stForzatura lStForzatura = new stForzatura();
         SynopticPage lPage;

         try
         {
            if (!CercaForzatura("btnTastiFunP2R1F4", 3, ref btnForcing))
            {
               return;
            }

            #region Compatibilità vecchie forzature
            for (int j = 0; j < AG_aForzature.Count; j++)
            {
               lStForzatura = (stForzatura) AG_aForzature[j];
               if (lStForzatura.sNomeTasto == "btnTastiFunP2R1F4")
                  break;
            }
            if (lStForzatura.sNomeTasto != "btnTastiFunP2R1F4") lStForzatura = new stForzatura();

            //tutto il resto della logica usa i tag del button, cmq è passare dai numeri al testo
            #endregion


            if (!TestIpc())
               return;

            lPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
            foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct lDevice in lPage.digitalSynoptic1.synoptDevices)
            {
               RalneVo.DBConf.v2.Device lDevTemp = lDevice.Device;
               if (lDevTemp.Notificable)
                  if (lPage.synoptic.PasswordLevel >= lDevTemp.PassLevel)
                  {
                     if (lDevTemp.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                        continue;

                     #region Comanda in base allo stato
                     double nNewVal = 0;
                     if (lStForzatura.nTreStati == 0)
                     {
                        if (lDevice.Value.ToString() == "1")
                           nNewVal = 0;
                        else
                           nNewVal = 1;
                     }
                     else if ((int)lDevice.Value > lStForzatura.nTreStati)
                        nNewVal = 0;
                     else
                     {
                        for (int i = 0; i <= lStForzatura.nTreStati; i++)
                        {
                           if ((int)lDevice.Value == i)
                           {
                              nNewVal = i + 1;
                              break;
                           }
                        }
                     }
                     #endregion

                     lPage.mod.ipc.SendDeviceValue(lDevTemp.MatrixLine, nNewVal);
                     break;
                  }
                  else if (lDevTemp.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                     MessageBox.Show(this.ParentForm,
                                     lPage.synoptic.synLang.GetMessage(6003),
                                     lPage.synoptic.synLang.GetMessage(0),
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Exclamation);
            }

         }
         catch (Exception Exc)
         {
            MessageBox.Show(Exc.Message);
         }
      }
   }
}
