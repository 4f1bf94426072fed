using System;

namespace RalneVo.CadPiece.v2
{
  /// <summary>
  /// Variabili utente
  /// </summary>
  public struct PieceOneVar
  {
    /// <summary>
    /// chiave variabile o parametri
    /// </summary>
    public Int16 nID;
    /// <summary>
    /// tipo elemento Valore Personalizzato o Variabile
    /// </summary>
    public Int16 nTipo;
    public Int16 nWrite;
    /// <summary>
    /// Data campo
    /// </summary>
    public string stData;
    /// <summary>
    /// Descrizione campo per operatore
    /// </summary>
    public string stDescr;
    /// <summary>
    /// Etichetta campo per operatore
    /// </summary>
    public string stName;
    public Int16 nFormat;
    /// <summary>
    /// Variabile: è finto
    /// </summary>
    public bool nIsParam;
    /// <summary>
    /// Valore campo stato numerico
    /// </summary>
    public double numValue;
    /// <summary>
    /// Valore campo stato stringa
    /// DA USARE PRIMA FRA I DUE
    /// </summary>
    public string stValue;
    /// <summary>
    /// errore in INIT/SET campo
    /// </summary>
    public Int16 numError;

    /// <summary>
    /// inizializza
    /// </summary>
    public void Initialize(Int16 numID)
    {
      Initialize();
      nID = numID;
      return;
    }

    public void Initialize()
    {
      nID = 0;
      nTipo = (Int16)0;
      nWrite = (Int16)0;
      stData = string.Empty;
      stDescr = string.Empty;
      stName = string.Empty;
      nFormat = (Int16)0;
      nIsParam = false;
      numValue = 0;
      stValue = string.Empty;
      numError = (Int16)0;

      return;
    }
  };

  /// <summary>
  /// Parametri di lavorazione
  /// </summary>
  public struct PieceOnePar
  {
    /// <summary>
    /// chiave di lavorazione
    /// </summary>
    public Int32 nID;
    /// <summary>
    /// tipo di parametro variabile numerica o stringa
    /// </summary>
    public Int16 nTipo;
    public Int16 nWrite;
    /// <summary>
    /// data campo
    /// </summary>
    public string stData;
    /// <summary>
    /// valore campo numerico
    /// </summary>
    public double numValue;
    /// <summary>
    /// valore campo stringa
    /// DA USARE PRIMA FRA I DUE
    /// </summary>
    public string stValue;

    /// <summary>
    /// inizializza
    /// </summary>
    public void Initialize(Int16 numID)
    {
      Initialize();
      nID = numID;
      return;
    }

    public void Initialize()
    {
      nID = 0;
      nTipo = (Int16)0;
      nWrite = (Int16)0;
      stData = string.Empty;
      numValue = 0;
      stValue = string.Empty;

      return;
    }
  };

  /// <summary>
  /// lato: set dati
  /// </summary>
  public struct PieceSideSet
  {
    /// <summary>
    /// numero del lato 1 ... n
    /// </summary>
    public Int16 nID;
    /// <summary>
    /// nome del lato
    /// </summary>
    public string stName;
    /// <summary>
    /// ID del lato di riferimento per le dimensioni sul lato
    /// </summary>
    public Int16 nIDRel;
    /// <summary>
    /// lo stato 0=XY 1=Z/T 
    /// </summary>
    public Int16 nOrZ;
    /// <summary>
    /// campo 1 del lato: inizio coordinate per il profilo
    /// </summary>
    public string stP1;
    /// <summary>
    /// campo 2 del lato: finale coordinate per il profilo
    /// </summary>
    public string stP2;
    /// <summary>
    /// campo 3 del lato: centra arco per il profilo
    /// </summary>
    public string stP3;
    /// <summary>
    /// elenco quote per il profilo del lato
    /// </summary>
    public string stDimS;
    /// <summary>
    /// modo per il campo1: incrementale o assoluto
    /// </summary>
    public string stModeP1;
    /// <summary>
    /// modo per il campo2: incrementale o assoluto
    /// </summary>
    public string stModeP2;
    /// <summary>
    /// modo per il campo3: incrementale o assoluto
    /// </summary>
    public string stModeP3;
    /// <summary>
    /// profilo
    /// </summary>
    public string stCurveRad;
    /// <summary>
    /// profilo
    /// </summary>
    public Int16 nCurvePl;
    /// <summary>
    /// profilo
    /// </summary>
    public Int16 nCurveZ;
    /// <summary>
    /// profilo
    /// </summary>
    public Int16 nCurveL;
    /// <summary>
    /// profilo
    /// </summary>
    public Int16 nCurveM;
    /// <summary>
    /// errore di init
    /// </summary>
    public Int16 nError;
    public Int16 nDimsError;
    public Int16 nCurveError;

    /// <summary>
    /// inizializza
    /// </summary>
    public void Initialize(Int16 numID)
    {
      Initialize();
      nID = numID;
      return;
    }

    public void Initialize()
    {
      nID = 0;
      stName = string.Empty;
      nIDRel = -1;
      nOrZ = 0;
      stP1 = string.Empty;
      stP2 = string.Empty;
      stP3 = string.Empty;
      stDimS = string.Empty;
      stModeP1 = string.Empty;
      stModeP2 = string.Empty;
      stModeP3 = string.Empty;
      stCurveRad = string.Empty;
      nCurvePl = 0;
      nCurveZ = 0;
      nCurveL = 0;
      nCurveM = 0;
      nError = 0;
      nDimsError = 0;
      nCurveError = 0;

      return;
    }
  };

  /// <summary>
  /// lato: get dati calcolati
  /// </summary>
  public struct PieceSideGet
  {
    /// <summary>
    /// numero del lato 1 ... n
    /// </summary>
    public Int16 nID;
    /// <summary>
    /// nome del lato
    /// </summary>
    public string stName;
    /// <summary>
    /// lo stato 0=ok 1=non calcolat 2=errore
    /// </summary>
    public Int16 nState;
    /// <summary>
    /// ID del lato di riferimento per le dimensioni sul lato
    /// </summary>
    public Int16 nIDRel;
    /// <summary>
    /// lo stato 0=XY 1=Z/T 
    /// </summary>
    public Int16 nOrZ;
    /// <summary>
    /// punto 1 di profilo
    /// </summary>
    public CadGeos.v2.CAD_PNT3D p1;
    /// <summary>
    /// punto 2 di profilo
    /// </summary>
    public CadGeos.v2.CAD_PNT3D p2;
    /// <summary>
    /// punto 3 di profilo
    /// </summary>
    public CadGeos.v2.CAD_PNT3D p3;
    /// <summary>
    /// lo stato 0=linea 1=arco 
    /// </summary>
    public Int16 nIsArc;
    /// <summary>
    /// raggi di profilo arco
    /// </summary>
    public CadGeos.v2.CAD_ARCSPACE arcRad;
    /// <summary>
    /// piano di profilo arco
    /// </summary>
    public Int16 nCurvePl;
    /// <summary>
    /// direzione di profilo arco
    /// </summary>
    public Int16 nCurveM;
    /// <summary>
    /// errore 0-1-2
    /// </summary>
    public Int16 nError;
    public Int16 nDimsError;
    public Int16 nCurveError;

    public void Initialize()
    {
      nID = 0;
      stName = string.Empty;
      nIDRel = -1;
      nOrZ = 0;
      p1.PntReset();
      p2.PntReset();
      p3.PntReset();
      nIsArc = 0;
      nCurvePl= 0;
      nCurveM = 0;
      arcRad.ArcReset();
      nError = 0;
      nDimsError = 0;
      nCurveError = 0;

      return;
    }
  };
}
