using RalneVo.CadLibrary.v2;

namespace RalneVo.Password.v2
{
    /// <summary>
    /// The password level of the user logged in at the login server (through 005's CadPsw), and its changes
    /// </summary>
    public class TpaPassword
    {
        public delegate void SendPasswordEventHandler(short passwordLevel);

        /// <summary>
        /// Raised with the new level when the login server changes the logged user
        /// </summary>
        public event SendPasswordEventHandler SendPassword;

        private readonly CadPsw _psw;

        public TpaPassword()
        {
            _psw = new CadPsw();
            _psw.SendPassword += new TpaPass32.SendPasswordEventHandler(_psw_SendPassword);
        }

        public short CurrentPasswordLevel
        {
            get { return _psw.CurrentPasswordLevel; }
        }

        private void _psw_SendPassword(short nLevel)
        {
            if (SendPassword != null)
                SendPassword(nLevel);
        }
    }
}
