/*
 * Writes the optimisation list for the `_optimize` form as a semicolon-separated text file. It
 * writes Material lines from `grdMaterial`, a Part line per `grdPart` row, one Tech line from the
 * first `grdTech` row, an Extra line per `grdExtraPart` row and a closing empty line, in that
 * order. A first pass over the material quantities decides which Material lines are written and
 * what the method returns. Part and Extra dimensions are reduced by values whose flag columns hold
 * "True", and their extra fields come from `AG_aPartParam` and `AG_aExtraPartParam`, matched to
 * grid rows by index. Any exception is logged and turns into a false result.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Tao.Platform.Windows;
using RalneVo.SelveZo;

namespace BeamBoard
{
    /// <summary>
    ///     Form Principale
    /// </summary>
    public partial class BeamMainForm : Office2007RibbonForm
    {
        #region Metodi

        /// <summary>
        ///     Salva la Lista Ottimo
        /// </summary>
        private bool SalvaListaOttim(string sListaOttim, ref string sPretaglio, bool bSalvaSempre)
        {
            // Declared outside the try so the catch block can close it when any later step throws;
            // otherwise the file handle would stay open after a failure.
            StreamWriter swAutoRun = null;
            try
            {
                // Filled by the first pass over the material grid; it decides both which Material
                // lines are written and the method's return value.
                bool bAtLeastOnePositive = false;
                // The list is rebuilt from scratch on every call, never appended to, so a previous
                // run's content never survives.
                if (File.Exists(sListaOttim))
                {
                    File.Delete(sListaOttim);
                }
                swAutoRun = File.CreateText(sListaOttim);
                // Separates every field of every line; Part and Extra lines also pack several
                // values into one field joined by " - ".
                string sSep;
                sSep = ";";

                // CHECK THE AT LEAST ONE POSITIVE
                for (int i = 0; i < _optimize.grdMaterial.Rows.Count - 1; i++)
                {
                    // The loop bound Rows.Count - 1 leaves out the grid's last row, as do the
                    // material, part and extra loops below; a null quantity cell becomes an empty
                    // string, which fails TryParse and so counts as not positive.
                    string sQuantMateriali = "";
                    if (_optimize.grdMaterial.Rows[i].Cells[4].Value != null)
                    {
                        sQuantMateriali = _optimize.grdMaterial.Rows[i].Cells[4].Value.ToString();
                    }
                    int iQuantMateriali;
                    // Only integer text counts, so "2.5", "" or "-1" leave the flag unchanged;
                    // with quantities "0", "abc", "3" the third row alone sets it to true.
                    if (int.TryParse(sQuantMateriali, out iQuantMateriali))
                    {
                        if (iQuantMateriali > 0)
                        {
                            bAtLeastOnePositive = true;
                        }
                    }
                }

                // Salvo la Riga  Material
                for (int i = 0; i < _optimize.grdMaterial.Rows.Count - 1; i++)
                {
                    // All ten material columns default to empty, so a null cell is written as an
                    // empty field instead of throwing on ToString.
                    string sNomeMateriali = "";
                    string sLunghezzaMateriali = "";
                    string sLarghezzaMateriali = "";
                    string sGreenLaser = "";
                    string sQuantMateriali = "";
                    string sLarghezzaLama = "";
                    string sPretaglioMateriali = "";
                    string sRiv = "";
                    string sRivL = "";
                    string sRivS = "";
                    if (_optimize.grdMaterial.Rows[i].Cells[0].Value != null)
                    {
                        sNomeMateriali = _optimize.grdMaterial.Rows[i].Cells[0].Value.ToString();
                    }
                    if (_optimize.grdMaterial.Rows[i].Cells[1].Value != null)
                    {
                        sLunghezzaMateriali = _optimize.grdMaterial.Rows[i].Cells[1].Value.ToString();
                    }
                    if (_optimize.grdMaterial.Rows[i].Cells[2].Value != null)
                    {
                        sLarghezzaMateriali = _optimize.grdMaterial.Rows[i].Cells[2].Value.ToString();
                    }
                    if (_optimize.grdMaterial.Rows[i].Cells[3].Value != null)
                    {
                        sGreenLaser = _optimize.grdMaterial.Rows[i].Cells[3].Value.ToString();
                    }
                    if (_optimize.grdMaterial.Rows[i].Cells[4].Value != null)
                    {
                        sQuantMateriali = _optimize.grdMaterial.Rows[i].Cells[4].Value.ToString();
                    }
                    if (_optimize.grdMaterial.Rows[i].Cells[5].Value != null)
                    {
                        sLarghezzaLama = _optimize.grdMaterial.Rows[i].Cells[5].Value.ToString();
                    }
                    if (_optimize.grdMaterial.Rows[i].Cells[6].Value != null)
                    {
                        sPretaglioMateriali = _optimize.grdMaterial.Rows[i].Cells[6].Value.ToString();
                    }
                    if (_optimize.grdMaterial.Rows[i].Cells[7].Value != null)
                    {
                        sRiv = _optimize.grdMaterial.Rows[i].Cells[7].Value.ToString();
                    }
                    if (_optimize.grdMaterial.Rows[i].Cells[8].Value != null)
                    {
                        sRivL = _optimize.grdMaterial.Rows[i].Cells[8].Value.ToString();
                    }
                    if (_optimize.grdMaterial.Rows[i].Cells[9].Value != null)
                    {
                        sRivS = _optimize.grdMaterial.Rows[i].Cells[9].Value.ToString();
                    }
                    // Overwritten for every row, written or not, so the caller receives column 6
                    // of the last row the loop visits; with no material rows the caller's value is
                    // left unchanged.
                    sPretaglio = sPretaglioMateriali;
                    // The second-to-last field of each Material line repeats the column 1 value.
                    string sLarghezzaMaterialeFinale = sLunghezzaMateriali;
                    // The last field of each Material line is the same form-level
                    // `AG_sIngombroMinimoStrisciaY` value for every row.
                    string sValoreBurro = AG_sIngombroMinimoStrisciaY;
                    // With no positive quantity anywhere, or when the caller passes
                    // `bSalvaSempre`, every material row is written; otherwise only rows whose
                    // column 4 is an int above zero. Example: quantities "3", "0" and
                    // `bSalvaSempre` false write only the first row, while "0", "0" write both.
                    if (!bAtLeastOnePositive || bSalvaSempre)
                    {
                        // Layout is "Material", columns 0 to 9 in order, the column 1 value again
                        // and the strip value: 13 fields, 12 semicolons and no trailing separator.
                        swAutoRun.WriteLine(
                            "Material" + sSep + sNomeMateriali + sSep + sLunghezzaMateriali + sSep + sLarghezzaMateriali + sSep +
                            sGreenLaser + sSep + sQuantMateriali + sSep + sLarghezzaLama + sSep + sPretaglioMateriali + sSep + sRiv +
                            sSep + sRivL + sSep + sRivS + sSep + sLarghezzaMaterialeFinale + sSep + sValoreBurro);
                    }
                    else
                    {
                        int iQuantMaterial;
                        // Same test as the first pass, so a row is written here exactly when it
                        // was one of the rows that set `bAtLeastOnePositive`.
                        if (int.TryParse(sQuantMateriali, out iQuantMaterial))
                        {
                            if (iQuantMaterial > 0)
                            {
                                swAutoRun.WriteLine(
                                    "Material" + sSep + sNomeMateriali + sSep + sLunghezzaMateriali + sSep + sLarghezzaMateriali +
                                    sSep + sGreenLaser + sSep + sQuantMateriali + sSep + sLarghezzaLama + sSep + sPretaglioMateriali +
                                    sSep + sRiv + sSep + sRivL + sSep + sRivS + sSep + sLarghezzaMaterialeFinale + sSep + sValoreBurro);
                            }
                        }
                    }
                }

                // Salvo la Riga Part
                for (int i = 0; i < _optimize.grdPart.Rows.Count - 1; i++)
                {
                    // Every part field starts empty; the fifteen fields filled from the parameter
                    // list stay empty when that list has no entry for this row.
                    string sNomePecPart = "";
                    string sNumPartPart = "";
                    string sDimXPart = "";
                    string sDimYPart = "";
                    string sX0Part = "";
                    string sY0Part = "";
                    string sArea = "";
                    string sCommessa = "";
                    string sLayer = "";
                    string sRuotato = "";
                    string sSpinta = "";

                    string sLarghLama = "";
                    string sLungRett = "";
                    string sAggLarg = "";
                    string sAggSin = "";
                    string smmfModx0y0 = "";
                    string sX0Part_Cl = "";
                    string sY0Part_Cl = "";
                    string sIstr = "";
                    string sUtilizza = "";
                    string sutilizzo_area = "";

                    string sDescr = "";
                    string sNote = "";
                    string sAgSx = "";
                    string sAgDx = "";
                    string sAgInf = "";
                    string sAgSup = "";
                    string sggdxdy = "";
                    string sxyzTrasla = "";
                    string sStrSx = "";
                    string sStrDx = "";
                    string sStrSup = "";
                    string sStrInf = "";
                    string sRetReale = "";
                    string sRetRealeLung = "";

                    // Columns 7 to 18 are read before the dimensions because the value and flag
                    // pairs among them decide the subtractions applied to columns 2 and 3 below.
                    if (_optimize.grdPart.Rows[i].Cells[7].Value != null)
                    {
                        sLarghLama = _optimize.grdPart.Rows[i].Cells[7].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[8].Value != null)
                    {
                        sLungRett = _optimize.grdPart.Rows[i].Cells[8].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[9].Value != null)
                    {
                        sAggLarg = _optimize.grdPart.Rows[i].Cells[9].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[10].Value != null)
                    {
                        sAggSin = _optimize.grdPart.Rows[i].Cells[10].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[11].Value != null)
                    {
                        sRetReale = _optimize.grdPart.Rows[i].Cells[11].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[12].Value != null)
                    {
                        sRetRealeLung = _optimize.grdPart.Rows[i].Cells[12].Value.ToString();
                    }

                    if (_optimize.grdPart.Rows[i].Cells[13].Value != null)
                    {
                        sStrSx = _optimize.grdPart.Rows[i].Cells[13].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[14].Value != null)
                    {
                        sStrDx = _optimize.grdPart.Rows[i].Cells[14].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[15].Value != null)
                    {
                        sStrSup = _optimize.grdPart.Rows[i].Cells[15].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[16].Value != null)
                    {
                        sStrInf = _optimize.grdPart.Rows[i].Cells[16].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[17].Value != null)
                    {
                        sAgSx = _optimize.grdPart.Rows[i].Cells[17].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[18].Value != null)
                    {
                        sAgDx = _optimize.grdPart.Rows[i].Cells[18].Value.ToString();
                    }

                    if (_optimize.grdPart.Rows[i].Cells[0].Value != null)
                    {
                        sNomePecPart = _optimize.grdPart.Rows[i].Cells[0].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[2].Value != null)
                    {
                        sDimXPart = _optimize.grdPart.Rows[i].Cells[2].Value.ToString();
                    }
                    double dValore;
                    // Flags are compared with true.ToString(), which is "True", so only a bool
                    // true or the exact text "True" matches; "true" or "1" leave the dimension
                    // untouched, and a non-numeric column 14 skips the subtraction.
                    if (sStrSup == true.ToString() && double.TryParse(sStrDx, out dValore))
                    {
                        sDimXPart = (Convert.ToDouble(sDimXPart) - dValore).ToString();
                    }
                    // Applies to the already reduced value: X "500" with column 15 "True", column
                    // 14 "10", column 18 "True" and column 17 "5" becomes 500 - 10 - 5 = "485".
                    if (sAgDx == true.ToString() && double.TryParse(sAgSx, out dValore))
                    {
                        sDimXPart = (Convert.ToDouble(sDimXPart) - dValore).ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[3].Value != null)
                    {
                        sDimYPart = _optimize.grdPart.Rows[i].Cells[3].Value.ToString();
                    }
                    // Y is reduced the same way: by column 8 when column 9 is "True", then by
                    // column 11 when column 12 is "True"; for example "300" with "True"/"20" and
                    // "True"/"4" gives "276".
                    if (sAggLarg == true.ToString() && double.TryParse(sLungRett, out dValore))
                    {
                        sDimYPart = (Convert.ToDouble(sDimYPart) - dValore).ToString();
                    }
                    if (sRetRealeLung == true.ToString() && double.TryParse(sRetReale, out dValore))
                    {
                        sDimYPart = (Convert.ToDouble(sDimYPart) - dValore).ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[4].Value != null)
                    {
                        sX0Part = _optimize.grdPart.Rows[i].Cells[4].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[5].Value != null)
                    {
                        sY0Part = _optimize.grdPart.Rows[i].Cells[5].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[6].Value != null)
                    {
                        sArea = _optimize.grdPart.Rows[i].Cells[6].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[1].Value != null)
                    {
                        sNumPartPart = _optimize.grdPart.Rows[i].Cells[1].Value.ToString();
                    }
                    if (_optimize.grdPart.Rows[i].Cells[19].Value != null)
                    {
                        sUtilizza = _optimize.grdPart.Rows[i].Cells[19].Value.ToString();
                    }

                    // Parameters are paired with grid rows only by position, so `AG_aPartParam`
                    // must follow the order of `grdPart` rows; a row past the list's count is
                    // written with those fields empty.
                    if (i < _optimize.AG_aPartParam.Count)
                    {
                        // An element that is not a `stPiecesParamXml` makes this cast throw
                        // InvalidCastException, which ends the method in the catch.
                        var stPerPezzo = (stPiecesParamXml)_optimize.AG_aPartParam[i];
                        // sParam1 to sParam15 map one-to-one onto fixed positions in the Part
                        // line, so changing an assignment here moves a value to another file
                        // column.
                        sCommessa = stPerPezzo.sParam1;
                        sLayer = stPerPezzo.sParam2;
                        sY0Part_Cl = stPerPezzo.sParam3;
                        sX0Part_Cl = stPerPezzo.sParam4;
                        sIstr = stPerPezzo.sParam5;
                        sAgInf = stPerPezzo.sParam6;
                        sAgSup = stPerPezzo.sParam7;
                        sggdxdy = stPerPezzo.sParam8;
                        sxyzTrasla = stPerPezzo.sParam9;
                        sutilizzo_area = stPerPezzo.sParam10;
                        smmfModx0y0 = stPerPezzo.sParam11;
                        sRuotato = stPerPezzo.sParam12;
                        sSpinta = stPerPezzo.sParam13;
                        sNote = stPerPezzo.sParam14;
                        sDescr = stPerPezzo.sParam15;
                    }
                    // Several fields join two or three grid values with " - ": Y0 with column 1
                    // and column 19, column 8 with 7, column 11 with 10, column 14 with 13, column
                    // 17 with 16. Then come flag columns 9, 12, 15 and 18, the fifteen parameters
                    // in order and a trailing semicolon, so a reader must split on ";" before
                    // splitting on " - ".
                    swAutoRun.WriteLine("Part" + sSep + sNomePecPart + sSep + sDimXPart + sSep + sDimYPart + sSep + sX0Part + sSep +
                                        sY0Part + " - " + sNumPartPart + " - " + sUtilizza + sSep + sArea + sSep + sLungRett + " - " +
                                        sLarghLama + sSep + sRetReale + " - " + sAggSin + sSep + sStrDx + " - " + sStrSx + sSep +
                                        sAgSx + " - " + sStrInf + sSep + sAggLarg + sSep + sRetRealeLung + sSep + sStrSup + sSep +
                                        sAgDx + sSep + sCommessa + sSep + sLayer + sSep + sY0Part_Cl + sSep + sX0Part_Cl + sSep +
                                        sIstr + sSep + sAgInf + sSep + sAgSup + sSep + sggdxdy + sSep + sxyzTrasla + sSep +
                                        sutilizzo_area + sSep + smmfModx0y0 + sSep + sRuotato + sSep + sSpinta + sSep + sNote +
                                        sSep + sDescr +
                                        sSep);
                }

                // Salvo la Riga Tech
                String stech = "";
                // Tech values start empty, so a null cell in the first tech row is written as an
                // empty field.
                String speed = "";
                String slavorazione = "";

                // Runs exactly once, for row 0; if `grdTech` has no rows, Rows[0] throws and the
                // method returns false through the catch.
                for (int i = 0; i < 1; i++)
                {
                    if (_optimize.grdTech.Rows[i].Cells[0].Value != null)
                    {
                        stech = _optimize.grdTech.Rows[i].Cells[0].Value.ToString();
                    }
                    if (_optimize.grdTech.Rows[i].Cells[1].Value != null)
                    {
                        speed = _optimize.grdTech.Rows[i].Cells[1].Value.ToString();
                    }
                    if (_optimize.grdTech.Rows[i].Cells[2].Value != null)
                    {
                        slavorazione = _optimize.grdTech.Rows[i].Cells[2].Value.ToString();
                    }
                    // The processing mode written to the file comes from the radio buttons: "0" by
                    // default, "1" with `rbPretagli`, "2" with `rbSoloPretagli`; the last check
                    // runs after the other, so "2" wins if both are checked.
                    slavorazione = "0";
                    if (_optimize.rbPretagli.Checked)
                    {
                        slavorazione = "1"; // pretagli
                    }
                    if (_optimize.rbSoloPretagli.Checked)
                    {
                        slavorazione = "2"; //solo pretagli
                    }

                    // Tech line layout is "Tech", columns 0 and 1 of the first row, the mode and
                    // `AG_sVelTaglio`: five fields with no trailing separator.
                    swAutoRun.WriteLine("Tech" + sSep + stech + sSep + speed + sSep + slavorazione + sSep + AG_sVelTaglio);
                }

                // Extra rows go through the same reading, flag-driven dimension reductions and
                // field layout as Part rows; only the grid, the parameter list and the "Extra"
                // prefix differ.
                for (int i = 0; i < _optimize.grdExtraPart.Rows.Count - 1; i++)
                {
                    string sNomePecPart = "";
                    string sNumPartPart = "";
                    string sDimXPart = "";
                    string sDimYPart = "";
                    string sX0Part = "";
                    string sY0Part = "";
                    string sArea = "";
                    string sCommessa = "";
                    string sLayer = "";
                    string sRuotato = "";
                    string sSpinta = "";

                    string sLarghLama = "";
                    string sLungRett = "";
                    string sAggLarg = "";
                    string sAggSin = "";
                    string smmfModx0y0 = "";
                    string sX0Part_Cl = "";
                    string sY0Part_Cl = "";
                    string sIstr = "";
                    string sUtilizza = "";
                    string sutilizzo_area = "";

                    string sDescr = "";
                    string sNote = "";
                    string sAgSx = "";
                    string sAgDx = "";
                    string sAgInf = "";
                    string sAgSup = "";
                    string sggdxdy = "";
                    string sxyzTrasla = "";
                    string sStrSx = "";
                    string sStrDx = "";
                    string sStrSup = "";
                    string sStrInf = "";
                    string sRetReale = "";
                    string sRetRealeLung = "";

                    // Flag and value columns 7 to 18 are read first, as for parts, because the X
                    // and Y reductions below depend on them.
                    if (_optimize.grdExtraPart.Rows[i].Cells[7].Value != null)
                    {
                        sLarghLama = _optimize.grdExtraPart.Rows[i].Cells[7].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[8].Value != null)
                    {
                        sLungRett = _optimize.grdExtraPart.Rows[i].Cells[8].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[9].Value != null)
                    {
                        sAggLarg = _optimize.grdExtraPart.Rows[i].Cells[9].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[10].Value != null)
                    {
                        sAggSin = _optimize.grdExtraPart.Rows[i].Cells[10].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[11].Value != null)
                    {
                        sRetReale = _optimize.grdExtraPart.Rows[i].Cells[11].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[12].Value != null)
                    {
                        sRetRealeLung = _optimize.grdExtraPart.Rows[i].Cells[12].Value.ToString();
                    }

                    if (_optimize.grdExtraPart.Rows[i].Cells[13].Value != null)
                    {
                        sStrSx = _optimize.grdExtraPart.Rows[i].Cells[13].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[14].Value != null)
                    {
                        sStrDx = _optimize.grdExtraPart.Rows[i].Cells[14].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[15].Value != null)
                    {
                        sStrSup = _optimize.grdExtraPart.Rows[i].Cells[15].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[16].Value != null)
                    {
                        sStrInf = _optimize.grdExtraPart.Rows[i].Cells[16].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[17].Value != null)
                    {
                        sAgSx = _optimize.grdExtraPart.Rows[i].Cells[17].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[18].Value != null)
                    {
                        sAgDx = _optimize.grdExtraPart.Rows[i].Cells[18].Value.ToString();
                    }

                    if (_optimize.grdExtraPart.Rows[i].Cells[0].Value != null)
                    {
                        sNomePecPart = _optimize.grdExtraPart.Rows[i].Cells[0].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[2].Value != null)
                    {
                        sDimXPart = _optimize.grdExtraPart.Rows[i].Cells[2].Value.ToString();
                    }
                    double dValore;
                    // Same "True" comparison and subtraction as for parts, so an empty or
                    // non-numeric column 2 or 3 throws here and ends the method in the catch.
                    if (sStrSup == true.ToString() && double.TryParse(sStrDx, out dValore))
                    {
                        sDimXPart = (Convert.ToDouble(sDimXPart) - dValore).ToString();
                    }
                    if (sAgDx == true.ToString() && double.TryParse(sAgSx, out dValore))
                    {
                        sDimXPart = (Convert.ToDouble(sDimXPart) - dValore).ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[3].Value != null)
                    {
                        sDimYPart = _optimize.grdExtraPart.Rows[i].Cells[3].Value.ToString();
                    }
                    if (sAggLarg == true.ToString() && double.TryParse(sLungRett, out dValore))
                    {
                        sDimYPart = (Convert.ToDouble(sDimYPart) - dValore).ToString();
                    }
                    if (sRetRealeLung == true.ToString() && double.TryParse(sRetReale, out dValore))
                    {
                        sDimYPart = (Convert.ToDouble(sDimYPart) - dValore).ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[4].Value != null)
                    {
                        sX0Part = _optimize.grdExtraPart.Rows[i].Cells[4].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[5].Value != null)
                    {
                        sY0Part = _optimize.grdExtraPart.Rows[i].Cells[5].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[6].Value != null)
                    {
                        sArea = _optimize.grdExtraPart.Rows[i].Cells[6].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[1].Value != null)
                    {
                        sNumPartPart = _optimize.grdExtraPart.Rows[i].Cells[1].Value.ToString();
                    }
                    if (_optimize.grdExtraPart.Rows[i].Cells[19].Value != null)
                    {
                        sUtilizza = _optimize.grdExtraPart.Rows[i].Cells[19].Value.ToString();
                    }

                    // Extra rows take their parameters from `AG_aExtraPartParam` by index, so that
                    // list must follow the order of `grdExtraPart` rows.
                    if (i < _optimize.AG_aExtraPartParam.Count)
                    {
                        var stPerPezzo = (stPiecesParamXml)_optimize.AG_aExtraPartParam[i];
                        sCommessa = stPerPezzo.sParam1;
                        sLayer = stPerPezzo.sParam2;
                        sY0Part_Cl = stPerPezzo.sParam3;
                        sX0Part_Cl = stPerPezzo.sParam4;
                        sIstr = stPerPezzo.sParam5;
                        sAgInf = stPerPezzo.sParam6;
                        sAgSup = stPerPezzo.sParam7;
                        sggdxdy = stPerPezzo.sParam8;
                        sxyzTrasla = stPerPezzo.sParam9;
                        sutilizzo_area = stPerPezzo.sParam10;
                        smmfModx0y0 = stPerPezzo.sParam11;
                        sRuotato = stPerPezzo.sParam12;
                        sSpinta = stPerPezzo.sParam13;
                        sNote = stPerPezzo.sParam14;
                        sDescr = stPerPezzo.sParam15;
                    }
                    // Identical layout to the Part line apart from the leading "Extra", including
                    // the " - " joined fields and trailing semicolon.
                    swAutoRun.WriteLine("Extra" + sSep + sNomePecPart + sSep + sDimXPart + sSep + sDimYPart + sSep + sX0Part + sSep +
                                        sY0Part + " - " + sNumPartPart + " - " + sUtilizza + sSep + sArea + sSep + sLungRett + " - " +
                                        sLarghLama + sSep + sRetReale + " - " + sAggSin + sSep + sStrDx + " - " + sStrSx + sSep +
                                        sAgSx + " - " + sStrInf + sSep + sAggLarg + sSep + sRetRealeLung + sSep + sStrSup + sSep +
                                        sAgDx + sSep + sCommessa + sSep + sLayer + sSep + sY0Part_Cl + sSep + sX0Part_Cl + sSep +
                                        sIstr + sSep + sAgInf + sSep + sAgSup + sSep + sggdxdy + sSep + sxyzTrasla + sSep +
                                        sutilizzo_area + sSep + smmfModx0y0 + sSep + sRuotato + sSep + sSpinta + sSep + sNote +
                                        sSep + sDescr +
                                        sSep);
                }

                // The empty line ends the file after all records; Close flushes the buffered text
                // to disk before the result is decided.
                swAutoRun.WriteLine();
                swAutoRun.Close();
                // The file is fully written and closed even when false is returned, so false here
                // means no positive material quantity, not a missing file.
                if (!bAtLeastOnePositive)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Closing releases the handle; whatever was written before the failure is flushed
                // and stays in the file.
                if (swAutoRun != null)
                {
                    swAutoRun.Close();
                }
                // The exception message and stack trace are passed to `Funzioni.ScriveDebug`
                // tagged with the form and method name, and false is returned the same way as when
                // no quantity is positive.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "SalvaListaOttim-" + ex.Message + ex.StackTrace, "", "", 0, AG_sLingua, false);
                return false;
            }
        }

        #endregion
    }
}
