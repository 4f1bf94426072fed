using System;
using RalneVo.ClassLibraries;
using RalneVo.PrinefenMath;
using RalneVo.Tecno.v2;

namespace RalneVo.Elaborator.v2
{
    /// <summary>
    /// The technology that a compilation runs on: the tool and machine data of the Tecno library
    /// (technological parameters, tools, outfits), the axis limits of the machines, and the
    /// optimizer switches of the settings file.
    /// </summary>
    public class Technology
    {
        private const string SECTION = "OPTIMIZER";

        public TecnoManager tecnoManager;
        public TecParameter tecPar;
        public OutfitCollection outfits;
        public DBTools tools;
        public AxisLimits axisLimits;

        public bool EnableZ2;
        public bool EnableTestLimit5Axis;
        public bool SaveCompile;
        public bool Y2AxeEnabled;
        public bool IsCffLine;
        public int NumMachineGroup;
        public double MaxLengthIsoLine;
        public int firstMachineID;
        public long currentProgParameters = -1;
        public short currentOutfit = -1;

        private PrinefenLanguage _lang;

        public Technology(short outfit, PrinefenLanguage lang)
        {
            _lang = lang;
            tecnoManager = new TecnoManager();
            tecPar = tecnoManager.TechnologicalParameter;
            axisLimits = new AxisLimits();
            axisLimits.Load();

            EnableZ2 = PrinefenIni.GetIniLongInSection(SECTION, "EnableZ2", 0) != 0;
            EnableTestLimit5Axis = PrinefenIni.GetIniLongInSection(SECTION, "EnableTestLimit5Axis", 1) != 0;
            SaveCompile = PrinefenIni.GetIniLongInSection(SECTION, "SaveCompile", 0) != 0;
            IsCffLine = PrinefenIni.GetIniLongInSection(SECTION, "CffLine", 0) != 0;
            MaxLengthIsoLine = Conversion.StringToDouble(PrinefenIni.GetIniStringInSection(SECTION, "MaxLengthIsoLine", "0"));

            AxisParam first = axisLimits.GetActualLimits();
            firstMachineID = first != null ? first.machineID : 1;
            Y2AxeEnabled = first != null && first.limY2pos > first.limY2neg;

            if (outfit <= 0)
                outfit = FirstOutfit();
            CheckOutfit(outfit);
        }

        /// <summary>
        /// The outfit that a technology made with no outfit starts on: the first of the outfit file
        /// </summary>
        private short FirstOutfit()
        {
            OutfitCollection collection = new OutfitCollection();
            if (!collection.LoadFile() || collection.Count == 0)
                return 0;
            short[] keys = collection.KeysArray;
            Array.Sort(keys);
            return keys[0];
        }

        /// <summary>
        /// Loads the technology of the outfit when it is not the one loaded, or when the technological
        /// parameters in use have changed
        /// </summary>
        public bool CheckOutfit(short outfit)
        {
            long progParameters = PrinefenIni.GetProgParameter();
            if (outfit == currentOutfit && progParameters == currentProgParameters)
                return true;
            if (!tecnoManager.LoadTecno(outfit))
                return false;
            tecPar = tecnoManager.TechnologicalParameter;
            currentOutfit = outfit;
            currentProgParameters = progParameters;
            NumMachineGroup = tecnoManager.LeggiNumGruppiMac(firstMachineID);
            return true;
        }

        /// <summary>
        /// The offset of the execution field of the program, from the fields of its machine
        /// (OFFSET_RELATIVE), or none (OFFSET_ABSOLUTE: the program quotes are machine quotes)
        /// </summary>
        public void SetOffsetExeField(ProgramInfo pgmInfo, int offsetMode)
        {
            pgmInfo.pgmOffsetField = new Point3D(0, 0, 0);
            if (offsetMode == 0)
                return;
            FieldStruct field = GetField(pgmInfo.pgmField, Math.Max(1, pgmInfo.forMachine));
            if (field == null)
                return;
            pgmInfo.pgmOffsetField = new Point3D(field.OffSetX, field.OffSetY, 0);
        }

        /// <summary>
        /// The total offset: the piece offset, plus the field offset in OFFSET_RELATIVE
        /// </summary>
        public void CalcolateTotalOffset(ProgramInfo pgmInfo, int offsetMode)
        {
            pgmInfo.pgmOffsetTotal = new Point3D(pgmInfo.pgmOffsetPiece);
            if (offsetMode != 0)
                pgmInfo.pgmOffsetTotal = pgmInfo.pgmOffsetTotal + pgmInfo.pgmOffsetField;
        }

        /// <summary>
        /// How a field is worked: normal or mirrored (from the field kind, unless the caller gives it), whether
        /// the piece's Y turns over on it, the piece dimensions along the field, and whether the field has
        /// its Y zero on the pushing reference (pushed area) or on the other side (pulled area)
        /// </summary>
        public void GetFieldInfo(ExeField exeField, int machine, AreaMode execMode, double L, double H,
            ref AreaMode retExecMode, ref bool retLocalYmirror, ref double retDimL, ref double retDimH, ref AreaType areaType)
        {
            FieldStruct field = GetField(exeField, machine);
            if (execMode != AreaMode.Area_NoDefined)
                retExecMode = execMode;
            else
                retExecMode = (field != null && field.FieldKind == FieldKindEnum.Mirror) ? AreaMode.Area_Mirror : AreaMode.Area_Normal;
            FieldsStruct fields = GetFields(machine);
            retLocalYmirror = fields != null && (retExecMode == AreaMode.Area_Mirror ? fields.MirrBattNor : fields.NoBattMirr) != 0;
            retDimL = L;
            retDimH = H;
            areaType = (fields == null || fields.YField == 0) ? AreaType.Field_Push : AreaType.Field_Pull;
        }

        private FieldsStruct GetFields(int machine)
        {
            if (tecPar == null || tecPar.ParMachine == null || machine < 1 || machine > tecPar.ParMachine.Length)
                return null;
            ParMachineStruct parMachine = tecPar.ParMachine[machine - 1];
            if (parMachine == null || parMachine.Fields == null || parMachine.Fields.Length == 0)
                return null;
            return parMachine.Fields[0];
        }

        /// <summary>
        /// The field of the machine: N, M, A, T and their second copies N1, M1, A1, T1
        /// </summary>
        private FieldStruct GetField(ExeField exeField, int machine)
        {
            FieldsStruct fields = GetFields(machine);
            if (fields == null)
                return null;
            switch (exeField)
            {
                case ExeField.N_Field: return fields.NField;
                case ExeField.M_Field: return fields.MField;
                case ExeField.A_Field: return fields.AField;
                case ExeField.T_Field: return fields.TField;
                case ExeField.N1_Field: return fields.N2Field;
                case ExeField.M1_Field: return fields.M2Field;
                case ExeField.A1_Field: return fields.A2Field;
                case ExeField.T1_Field: return fields.T2Field;
                default: return null;
            }
        }
    }

    /// <summary>
    /// Codes of the rows that the elaborator adds to the output matrix
    /// </summary>
    internal enum Command
    {
        LoadingPiece = 1,
        ModifySideGeometry = 2,
        MessageLine = 101,
        RapidPosition = 102,
        ToolMeasurement = 103,
        RapidPosition2 = 110,
        EndUnLoading = 32000
    }
}
