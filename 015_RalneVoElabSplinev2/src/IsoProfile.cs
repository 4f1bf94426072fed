using System;
using System.Collections;
using System.IO;
using RalneVo.CadGeos.v2;
using RalneVo.PrinefenMath;

namespace RalneVo.ElabSpline.v2
{
	/// <summary>
	/// IsoProfile:
	///  Gestisce la tabella iso (read only) impiegata in ElabSpline!
	/// </summary>
	public class IsoProfile
	{
		// Public variables...
		public ArrayList MyIsoProfile;							//Tabella

		// Private variables...
		private EnumTecnoTesta	_TipoTesta;						//Tecnologia di testa
		private float			_VelRapidoDef;					//Velocità traslazioni rapide
		private float			_VelInterpDef;					//Velocità interpolazioni
		private int				_OffsetRigaOrig;				//Offset numero riga originale
		private bool			_MirrorX;						//Flag per specular mirror
		private bool			_MirrorY;						//Flag per specular mirror
		private	double			_MaxXYZ, _MaxRot;				// Aggiunta interpolazione profilo...
		public bool FoundTool;
		public int ToolId;

		public IsoProfile()
		{
			MyIsoProfile = new ArrayList();
			_MaxRot = double.MaxValue;
			_MaxXYZ = double.MaxValue;
		}

		public IsoProfile(IsoProfile copyFrom)
		{
			MyIsoProfile = new ArrayList();
			MyIsoProfile = (ArrayList)copyFrom.MyIsoProfile.Clone();
			_MirrorX = copyFrom.MirrorX;
			_MirrorY = copyFrom.MirrorY;
			_OffsetRigaOrig = copyFrom.OffsetRigaOriginale;
			_TipoTesta = copyFrom.TecnologiaTesta;
			_VelInterpDef = copyFrom.VelDefInterp;
			_VelRapidoDef = copyFrom.VelDefRapid;
			_MaxRot = copyFrom.MaxRot;
			_MaxXYZ = copyFrom.MaxXYZ;
			FoundTool = copyFrom.FoundTool;
			ToolId = copyFrom.ToolId;

		}
		#region Properties...
		// Properties...
		public EnumTecnoTesta TecnologiaTesta
		{
			get{ return _TipoTesta;}
			set{_TipoTesta = value;}
		}
		public float VelDefInterp
		{
			get{ return _VelInterpDef;}
			set{_VelInterpDef = value;}
		}
		public float VelDefRapid
		{
			get{ return _VelRapidoDef;}
			set{_VelRapidoDef = value;}
		}
		public bool MirrorX
		{
			get{ return _MirrorX;}
			set{_MirrorX = value;}
		}
		public bool MirrorY
		{
			get{ return _MirrorY;}
			set{_MirrorY = value;}
		}
		public int OffsetRigaOriginale
		{
			get{ return _OffsetRigaOrig;}
			set{_OffsetRigaOrig = value;}
		}
		public double MaxRot
		{
			get{ return _MaxRot;}
			set{_MaxRot = value;}
		}
		public double MaxXYZ
		{
			get{ return _MaxXYZ;}
			set{_MaxXYZ = value;}
		}
		#endregion

		public bool LoadFromFile(string fileName)
		{
			bool returnValue = true;
			RowIsoProfile newRow, lastRow;
			bool notInsert;
			bool correzioneAbilitata = false;
			string strLetturaTabella, idFirstRot, idSecondRot;
			int numRiga = 0;
			bool reachedEndOfFile = false;
			bool reachedFirstInterpolation = false;		// Usato in MaxRot...
			
			FoundTool = false;
			ToolId = 0;

			// Legge il file ISO in input
			try
			{
				// Pone gli identificativi del tipo di testa...
				switch(_TipoTesta)
				{
					case EnumTecnoTesta.NormaleAB:
						idFirstRot = "A";
						idSecondRot = "B";
						break;
					case EnumTecnoTesta.NormaleCB:
					case EnumTecnoTesta.TavolaRotante:
						idFirstRot = "C";
						idSecondRot = "B";
						break;
					case EnumTecnoTesta.Prismatica:
						idFirstRot = "C";
						idSecondRot = "A";
						break;
					case EnumTecnoTesta.TornioInterpolato:
						idFirstRot = "A";
						idSecondRot = "B";
						break;
					default:
						return false;
				} //switch

				// Apertura del file...
				using(StreamReader sr = new StreamReader(fileName))
				{
					// Pone il primo elemento a zero...
					lastRow = new RowIsoProfile();

					// Legge riga per riga...
					while((strLetturaTabella = sr.ReadLine()) != null)
					{
						numRiga++;
						newRow = new RowIsoProfile();
						
						// Esamina il parametro di rotazione per l'eventuale risoluzione delle discontinuità...
						RowIsoProfile prevLetto = lastRow;

						// Esegue l'estrazione e le modifiche di mirror...
						if (newRow.CompileRowIso(strLetturaTabella, ref lastRow, (numRiga + _OffsetRigaOrig), idFirstRot, idSecondRot, _VelRapidoDef, _VelInterpDef, out notInsert, ref correzioneAbilitata))	// Per compattezza di codice
						{
							// Non doveva essere inserito?
							if(notInsert)
								continue;

							// Bisogna eseguire delle modifiche...
							if (_MirrorX)
							{
								newRow.PointXYZ.X = -newRow.PointXYZ.X;
								newRow.VectPQR.X = -newRow.VectPQR.X;
								newRow.VectIJK.X = -newRow.VectIJK.X;
								prevLetto.PointXYZ.X = -prevLetto.PointXYZ.X;
							}
							if (_MirrorY)
							{
								newRow.PointXYZ.Y = -newRow.PointXYZ.Y;
								newRow.VectPQR.Y = -newRow.VectPQR.Y;
								newRow.VectIJK.Y = -newRow.VectIJK.Y;
								prevLetto.PointXYZ.Y = -prevLetto.PointXYZ.Y;
							}
							// Lo specchio su un solo asse inverte il verso dell'arco...
							if (_MirrorX != _MirrorY)
							{
								if (newRow.Cod == EnumOperativeCode.ArcoCW)
									newRow.Cod = EnumOperativeCode.ArcoCCW;
								else if (newRow.Cod == EnumOperativeCode.ArcoCCW)
									newRow.Cod = EnumOperativeCode.ArcoCW;
							}

							// Linearizza gli archi...
							if ((newRow.Cod == EnumOperativeCode.ArcoCCW) || (newRow.Cod == EnumOperativeCode.ArcoCW))
							{
								// Aggiunge i punti dell'arco...
								this.MyIsoProfile.AddRange(SplitArcInLines(prevLetto, newRow));
							}
							else if (newRow.Cod != EnumOperativeCode.FineIso)
							{
								// Inserimento o no per la risoluzione delle sigularità...
								notInsert = (newRow.PointXYZ.DistanceFromPoint(prevLetto.PointXYZ) > _MaxXYZ)
									&& ((Math.Abs(newRow.A - prevLetto.A) > 1e-3) || (Math.Abs(newRow.B - prevLetto.B) > 1e-3));
								if (reachedFirstInterpolation)
								{
									if (notInsert || (Math.Abs(newRow.A - prevLetto.A) > _MaxRot) || (Math.Abs(newRow.B - prevLetto.B) > _MaxRot))
									{
										this.MyIsoProfile.AddRange(InfittisciProfiloInIngresso(prevLetto, newRow, notInsert));
									} //if
									else
										this.MyIsoProfile.Add(newRow);
								}
								else
									this.MyIsoProfile.Add(newRow);
							}
							else
							{
								// Ultima riga...
								this.MyIsoProfile.Add(newRow);
							} //if
							reachedFirstInterpolation = true;
							if (newRow.FoundTool && (!this.FoundTool))
							{
								this.FoundTool = true;
								this.ToolId = newRow.ToolId;
							}
							if (newRow.Cod == EnumOperativeCode.FineIso)
							{
								reachedEndOfFile = true;
								break;
							} //if
						}
						else
						{
							returnValue = false;
							break;
						}
					}	// While
					// Aggiunge la fine del profilo...
					if (!reachedEndOfFile)
					{
						numRiga++;
						newRow = new RowIsoProfile();
						newRow.Cod = EnumOperativeCode.FineIso;
						this.MyIsoProfile.Add(newRow);
					}
				}	//Using
			}	//Try
			catch (Exception e)
			{
				// Let the user know what went wrong.
				Console.WriteLine("The file could not be read:");
				Console.WriteLine(e.Message);
				returnValue = false;
			}	//Catch
			return(returnValue);
		} //LoadFromFile

		public bool LoadFromStringArray(ArrayList StringArray)
		{
			bool			returnValue=true;
			RowIsoProfile	newRow, lastRow;
			bool			notInsert, correzioneAbilitata = false;
			RowIsoProfile	prevLetto;
			//
			lastRow = new RowIsoProfile();

			int numRiga=0;
			bool reachedFirstInterpolation = false;
			string idStringFirstRotante="", idStringSecondRotante="";
			switch(_TipoTesta)
			{
				case EnumTecnoTesta.NormaleAB:
					idStringFirstRotante = "A";
					idStringSecondRotante = "B";
					break;
				case EnumTecnoTesta.NormaleCB:
				case EnumTecnoTesta.TavolaRotante:
					idStringFirstRotante = "C";
					idStringSecondRotante = "B";
					break;
				case EnumTecnoTesta.Prismatica:
					idStringFirstRotante = "C";
					idStringSecondRotante = "A";
					break;
				case EnumTecnoTesta.TornioInterpolato:
					idStringFirstRotante = "A";
					idStringSecondRotante = "B";
					break;
				default:
					return false;
			} //switch

			foreach(string isoString in StringArray)
			{
				numRiga++;
				newRow = new RowIsoProfile();
				
				// Esamina il parametro di rotazione per l'eventuale risoluzione delle discontinuità...
				prevLetto = lastRow;

				// Esegue l'estrazione e le modifiche di mirror...
				if (newRow.CompileRowIso(isoString, ref lastRow, (numRiga + _OffsetRigaOrig), idStringFirstRotante, idStringSecondRotante, _VelRapidoDef, _VelInterpDef, out notInsert, ref correzioneAbilitata))	// Per compattezza di codice
				{
					// Non doveva essere inserito?
					if(notInsert)
						continue;

					// Bisogna eseguire delle modifiche...
					if (this._MirrorX)
					{
						newRow.PointXYZ.X = -newRow.PointXYZ.X;
						newRow.VectPQR.X = -newRow.VectPQR.X;
						newRow.VectIJK.X = -newRow.VectIJK.X;
						prevLetto.PointXYZ.X = -prevLetto.PointXYZ.X;
					}
					if (this._MirrorY)
					{
						newRow.PointXYZ.Y = -newRow.PointXYZ.Y;
						newRow.VectPQR.Y = -newRow.VectPQR.Y;
						newRow.VectIJK.Y = -newRow.VectIJK.Y;
						prevLetto.PointXYZ.Y = -prevLetto.PointXYZ.Y;
					}
					// Lo specchio su un solo asse inverte il verso dell'arco...
					if (this._MirrorX != this._MirrorY)
					{
						if (newRow.Cod == EnumOperativeCode.ArcoCW)
							newRow.Cod = EnumOperativeCode.ArcoCCW;
						else if (newRow.Cod == EnumOperativeCode.ArcoCCW)
							newRow.Cod = EnumOperativeCode.ArcoCW;
					}

					// Linearizza gli archi...
					if ((newRow.Cod == EnumOperativeCode.ArcoCCW) || (newRow.Cod == EnumOperativeCode.ArcoCW))
					{
						// Aggiunge i punti dell'arco...
						this.MyIsoProfile.AddRange(SplitArcInLines(prevLetto, newRow));
					}
					else if (newRow.Cod != EnumOperativeCode.FineIso)
					{
						// Puo' comunque esserci la necessità di infittire in alcuni casi...
						notInsert = newRow.PointXYZ.DistanceFromPoint(prevLetto.PointXYZ) > this._MaxXYZ
							&& ((Math.Abs(newRow.A - prevLetto.A) > 1e-3) || (Math.Abs(newRow.B - prevLetto.B) > 1e-3));
						if (reachedFirstInterpolation)
						{
							if (notInsert || (Math.Abs(newRow.A - prevLetto.A) > this._MaxRot) || (Math.Abs(newRow.B - prevLetto.B) > this._MaxRot))
							{
								this.MyIsoProfile.AddRange(InfittisciProfiloInIngresso(prevLetto, newRow, notInsert));
							} //if
							else
								this.MyIsoProfile.Add(newRow);
						}
						else
							this.MyIsoProfile.Add(newRow);
					}
					else
					{
						// Ultima riga...
						this.MyIsoProfile.Add(newRow);
					} //if
					reachedFirstInterpolation = true;
				}
				else
				{
					returnValue=false;
					break;
				}
			}
			return(returnValue);
		} //LoadFromStringArray

		public IsoProfile Clone()
		{
			IsoProfile isoProfileRet = new IsoProfile(this);
			return isoProfileRet;
		} //Clone

		private ICollection SplitArcInLines(RowIsoProfile lastValues, RowIsoProfile newRow)
		{
			ArrayList retVal = new ArrayList();
			RowIsoProfile newPoint;

			// Definisce l'arco...
            CAD_PNT3D arcStart = new CAD_PNT3D(lastValues.PointXYZ.X, lastValues.PointXYZ.Y, lastValues.PointXYZ.Z);
            CAD_PNT3D arcEnd = new CAD_PNT3D(newRow.PointXYZ.X, newRow.PointXYZ.Y, newRow.PointXYZ.Z);
            CAD_PNT2D arcCenter = new CAD_PNT2D(lastValues.PointXYZ.X + newRow.VectIJK.X, lastValues.PointXYZ.Y + newRow.VectIJK.Y);
            CAD_ARC3D	elem = new CAD_ARC3D(arcStart, arcEnd, arcCenter, (newRow.Cod == EnumOperativeCode.ArcoCW) ? (short)ArcType.ARCO_C_ORARIO : (short)ArcType.ARCO_C_ANTIORARIO);
			double[,] pointList = null;

			// Esegue la linearizzazione...
			CadGeo.GeoLinearizeArc(elem, (short)1, 0.1, 0.00001, ref pointList);

			// Inserisce i punti nell'oggetto professile...
			for (int i=2; i<pointList.GetLength(0); i++)
			{
				newPoint = new RowIsoProfile(newRow);
				newPoint.Cod = EnumOperativeCode.Linea;
				newPoint.PointXYZ = new Point3D(pointList[i, 0], pointList[i, 1], pointList[i, 2]);
				retVal.Add(newPoint);
			} //for i
			return retVal;

		} //SplitArcInLines

		private ArrayList InfittisciProfiloInIngresso(RowIsoProfile lastValues, RowIsoProfile newRow, bool forXYZ)
		{
			ArrayList retVal;
			RowIsoProfile newPoint = new RowIsoProfile(newRow);
			double deltaA, deltaB;
			bool notChangeA, notChangeB;
			double ratio, distanza;
			int nPoint;

			// Eventuale travaso di valori...
			deltaA = newRow.A - lastValues.A;
			deltaB = newRow.B - lastValues.B;
			notChangeA = (Math.Abs(deltaA) < 1e-3);
			notChangeB = (Math.Abs(deltaB) < 1e-3);

			// Determina il rapporto e lo spazzolamento...
			if (forXYZ)
			{
				distanza = lastValues.PointXYZ.DistanceFromPoint(newRow.PointXYZ);
				ratio = distanza / this._MaxXYZ;
			}
			else if (Math.Abs(deltaA) > this._MaxRot)
			{
				ratio = Math.Abs(deltaA) / this._MaxRot;
			}
			else
			{
				ratio = Math.Abs(deltaB) / this._MaxRot;
			} //if

			// conversione per le approssimazioni...
			nPoint = (int)Math.Truncate(ratio);
			if ((ratio - nPoint) > 1e-4)
				nPoint++;

			// Costruisce gli array...
			retVal = new ArrayList(nPoint);

			// Le due rotazioni vengono interpolate linearmente...
			double stepA = deltaA / nPoint;
			double stepB = deltaB / nPoint;

			// Le XYZ allo stesso modo...
			Vector3D lastV = new Vector3D(lastValues.PointXYZ, newRow.PointXYZ);
			double stepDist = lastV.Module;
			if (stepDist > 0)
				lastV.Normalize();
			double stepXYZ = stepDist / nPoint;

			// Inserisce i dati...
			for (int i=1; i<nPoint; i++)
			{
				if (stepDist > 0)
					newPoint.PointXYZ = new Point3D(lastValues.PointXYZ.X + lastV.X * stepXYZ * i, lastValues.PointXYZ.Y + lastV.Y * stepXYZ * i, lastValues.PointXYZ.Z + lastV.Z * stepXYZ * i);
				newPoint.A = notChangeA ? newPoint.A : (lastValues.A + stepA * i);
				newPoint.B = notChangeB ? newPoint.B : (lastValues.B + stepB * i);
				retVal.Add(newPoint);
			} //for
			retVal.Add(newRow);
			return retVal;
		} //InfittisciProfiloInIngresso

	}
}
