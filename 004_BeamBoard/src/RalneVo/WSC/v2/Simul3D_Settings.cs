/*
 * Carries the 3D simulation options as plain read-write properties, each backed by one field with
 * no validation or change notification. A new instance starts with every number at zero and every
 * flag false. The two nested enums name integer values. AALevel and BufferType are typed int, so
 * any conversion between them and the enums happens outside this class.
 */
namespace RalneVo.WSC.v2
{
    public class Simul3D_Settings
    {
        private int _frameRate;
        private double _precision;
        private int _period;
        private double _toolOrthoTolerance;
        private bool _timerEnabled;
        private bool _speedEnabled;
        private bool _collisionsEnabled;
        private bool _collisionsHighlightEnabled;
        /// <summary>
        /// A long rather than a Color, so the colour encoding is up to the code that reads and
        /// writes it.
        /// </summary>
        private long _collisionsColor;
        private bool _toolLoadingEnabled;
        private bool _saveOnExit;
        private int _AALevel;
        private int _bufferType;

        /// <summary>
        /// Stored as given; zero and negative values are accepted.
        /// </summary>
        public int FrameRate
        {
            get
            {
                return this._frameRate;
            }
            set
            {
                this._frameRate = value;
            }
        }

        public double Precision
        {
            get
            {
                return this._precision;
            }
            set
            {
                this._precision = value;
            }
        }

        public int TimerPeriod
        {
            get
            {
                return this._period;
            }
            set
            {
                this._period = value;
            }
        }

        /// <summary>
        /// A double with no range check; any value, negative included, is stored unchanged.
        /// </summary>
        public double ToolOrthoTolerance
        {
            get
            {
                return this._toolOrthoTolerance;
            }
            set
            {
                this._toolOrthoTolerance = value;
            }
        }

        public bool TimerManagementEnabled
        {
            get
            {
                return this._timerEnabled;
            }
            set
            {
                this._timerEnabled = value;
            }
        }

        public bool SpeedManagementEnabled
        {
            get
            {
                return this._speedEnabled;
            }
            set
            {
                this._speedEnabled = value;
            }
        }

        public bool CollisionsManagementEnabled
        {
            get
            {
                return this._collisionsEnabled;
            }
            set
            {
                this._collisionsEnabled = value;
            }
        }

        public bool CollisionsHighlightManagementEnabled
        {
            get
            {
                return this._collisionsHighlightEnabled;
            }
            set
            {
                this._collisionsHighlightEnabled = value;
            }
        }

        public long CollisionsColor
        {
            get
            {
                return this._collisionsColor;
            }
            set
            {
                this._collisionsColor = value;
            }
        }

        public bool ToolsLoadingManagementEnabled
        {
            get
            {
                return this._toolLoadingEnabled;
            }
            set
            {
                this._toolLoadingEnabled = value;
            }
        }

        public bool SaveOnlyOnExit
        {
            get
            {
                return this._saveOnExit;
            }
            set
            {
                this._saveOnExit = value;
            }
        }

        /// <summary>
        /// Any int is accepted. Only 0, 1 and 2 have EnAALevel names, so a fresh instance's 0 reads
        /// as None.
        /// </summary>
        public int AALevel
        {
            get
            {
                return this._AALevel;
            }
            set
            {
                this._AALevel = value;
            }
        }

        /// <summary>
        /// The default of 0 corresponds to EnBufferType.Auto; only 0 to 3 have names.
        /// </summary>
        public int BufferType
        {
            get
            {
                return this._bufferType;
            }
            set
            {
                this._bufferType = value;
            }
        }

        /// <summary>
        /// Underlying values follow declaration order: None 0, X2 1, X4 2.
        /// </summary>
        public enum EnAALevel
        {
            None,
            X2,
            X4
        }

        /// <summary>
        /// Auto 0, None 1, VA 2, VBO 3. None here is 1, unlike EnAALevel.None, which is 0.
        /// </summary>
        public enum EnBufferType
        {
            Auto,
            None,
            VA,
            VBO
        }
    }
}
