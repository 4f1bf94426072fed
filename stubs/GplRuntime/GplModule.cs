// Stand-in for one module of the machine's GPL/PLC runtime, the other end of the GplIpc channels
// "<module>:NAME" that BeamBoard (IpcComm, IpcSyn) and the Optimizer (IpcModule) open. It confirms
// the board's commands, keeps the device values and axis positions that the board writes and sends
// them back, beats "Alive", and runs a started list as the runtime's list macro does: it asks the board for the
// row to run, takes that row's data and tells the board the row in execution. No machine logic runs behind it.
using System;
using System.IO;
using System.Text;
using RalneVo.ClassLibraries;

namespace GplRuntime
{
    public class GplModule
    {
        private const int STRING_BYTES = 256;
        private const int AXES = 128;
        private const int DEVICES = 128;

        private readonly int mModule;
        private readonly GplIpc mBoardCommand, mBoardAnswer, mLister, mAlive, mAliveResponse;
        private readonly GplIpc mDeviceWrite, mDeviceStatus, mAxisCommand, mQuote;
        private readonly GplIpc mOptimizerCommand, mOptimizerState, mOptimizerFrame;
        private readonly double[] mDevices = new double[DEVICES];
        private readonly double[] mPosition = new double[AXES];
        private readonly float[] mJogSpeed = new float[AXES];
        private DateTime mLastPoll = DateTime.Now;
        private int mAliveCount;
        private string mMachines = "";
        private int mRunRow, mAsked;

        /// <summary>The last command number that the board sent on CncBoardMessage</summary>
        public int LastCommand { get; private set; }

        /// <summary>The program of the list row in execution, as the board sent it with the row's data on MxListerMessage</summary>
        public string RunProgram { get; private set; }

        public GplModule(int module)
        {
            mModule = module;
            mBoardCommand = Open("CncBoardMessage");
            mBoardAnswer = Open("GplMessage");
            mLister = Open("MxListerMessage");
            mAlive = Open("Alive");
            mAliveResponse = Open("AliveResponse");
            mDeviceWrite = Open("DeviceWrite");
            mDeviceStatus = Open("DeviceStatus");
            mAxisCommand = Open("IpcAxisWindow");
            mQuote = Open("IpcQuote");
            mOptimizerCommand = Open("GplCommand");
            mOptimizerState = Open("PcCommandState");
            mOptimizerFrame = Open("MxPezzo");
            SendDevices();
            SendQuotes();
        }

        private GplIpc Open(string name)
        {
            GplIpc channel = new GplIpc(false);
            channel.SetName(mModule + ":" + name);
            return channel;
        }

        /// <summary>Serves every channel of the module once</summary>
        public void Poll()
        {
            short[] data = new short[5 * STRING_BYTES];
            if (mBoardCommand.TestData(ref data[0], 2 * STRING_BYTES))
                AnswerBoard(Strings(data, 2));
            if (mLister.TestData(ref data[0], data.Length))
                RunList(Strings(data, 3));
            mAliveResponse.TestData(ref data[0], 2);
            if (mDeviceWrite.TestData(ref data[0], 6))
            {
                BinaryReader br = Reader(data, 6);
                int device = br.ReadInt32();
                if (device >= 1 && device <= DEVICES)        // matrix lines count from 1, status slots from 0
                    mDevices[device - 1] = br.ReadDouble();
                SendDevices();
            }
            if (mAxisCommand.TestData(ref data[0], 10))
                AxisCommand(Reader(data, 10));
            double seconds = (DateTime.Now - mLastPoll).TotalSeconds;
            mLastPoll = DateTime.Now;
            bool moving = false;
            for (int axis = 0; axis < AXES; axis++)
            {
                mPosition[axis] += mJogSpeed[axis] * seconds;
                moving |= mJogSpeed[axis] != 0;
            }
            if (moving)
                SendQuotes();
        }

        /// <summary>The heart beat that BeamBoard sends back on AliveResponse</summary>
        public void Beat()
        {
            mAlive.Send(0, ++mAliveCount);
        }

        /// <summary>
        /// Confirms a command of the board (number in the first string, machines in the second) with
        /// "module;machines;answer" on GplMessage.
        /// </summary>
        private void AnswerBoard(string[] command)
        {
            int answer;
            LastCommand = int.Parse(command[0]);
            switch (LastCommand)
            {
                case 1: answer = 2; break;      // START -> ON START
                case 2: answer = 1; break;      // STOP -> ON HOLD
                case 4: answer = 7; break;      // END -> END LIST
                case 8: answer = 10; break;     // SIMULATION OFF
                case 16: answer = 3; break;     // SETPOINT
                case 64: answer = 12; break;    // LASER -> RED LASER ON
                case 136: answer = 11; break;   // SIMULATION ON
                default:                        // CLOSE (-1), CLEAR MESSAGE, CYCLE ERROR, SYSTEM ERROR (1024, 2048, 3072): nothing to answer
                    Console.WriteLine("module " + mModule + ": command " + command[0]);
                    return;
            }
            Console.WriteLine("module " + mModule + ": command " + command[0] + " -> " + answer);
            mMachines = command[1];
            Ask(answer, 0);
            if (answer == 2)
                Ask(277, 0);                // NEXT ROW TO EXEC from the list's start
        }

        /// <summary>Sends "module;machines;number" on GplMessage with a row in the fourth string, and waits until the board takes it</summary>
        private void Ask(int number, int row)
        {
            mAsked = number;
            mBoardAnswer.SendData(1, ref ToShorts(mModule + ";" + mMachines + ";" + number, "", "", row.ToString())[0], 2 * STRING_BYTES);
        }

        /// <summary>The board's answer on MxListerMessage ("machines;data", list, program) to the last question of the running list</summary>
        private void RunList(string[] answer)
        {
            string data = answer[0].Substring(answer[0].IndexOf(';') + 1);
            Console.WriteLine("module " + mModule + ": list data " + data);
            if (mAsked == 277 && data.StartsWith("GetNextExeRow=") && int.TryParse(data.Substring(14), out mRunRow) && mRunRow > 0)
                Ask(255, mRunRow);          // GET LIST DATA of the row
            else if (mAsked == 255)
            {
                RunProgram = answer[2];
                Ask(259, mRunRow);          // SET EXECUTION ROW
            }
        }

        private void AxisCommand(BinaryReader br)
        {
            int axis = br.ReadInt32() - 1;                  // the axis's matrix line, from 1
            int command = br.ReadInt32();
            double value = br.ReadDouble();
            float speed = br.ReadSingle();
            if (axis < 0 || axis >= AXES)
                return;
            switch (command)
            {
                case 1: case 8: mPosition[axis] = value; break;     // ABSOLUTE, SETVALUE
                case 2: mPosition[axis] += value; break;            // STEP
                case 3: mJogSpeed[axis] = speed; break;             // JOG +
                case 4: mJogSpeed[axis] = -speed; break;            // JOG -
                case 5: mJogSpeed[axis] = 0; break;                 // STOP
            }
            SendQuotes();
        }

        private void SendDevices()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            foreach (double value in mDevices)
                bw.Write(value);
            short[] data = Shorts(ms);
            mDeviceStatus.SendData(0, ref data[0], data.Length);
        }

        /// <summary>Per axis: position, real position, speed, error, state, mode, enabled</summary>
        private void SendQuotes()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            for (int axis = 0; axis < AXES; axis++)
            {
                bw.Write(mPosition[axis]);
                bw.Write(mPosition[axis]);
                bw.Write(mJogSpeed[axis]);
                bw.Write(0.0);
                bw.Write(mJogSpeed[axis] != 0 ? 1 : 0);
                bw.Write(0);
                bw.Write(1);
            }
            short[] data = Shorts(ms);
            mQuote.SendData(0, ref data[0], data.Length);
        }

        /// <summary>
        /// Sends a command to the Optimizer on GplCommand (its number, then up to nine strings) and
        /// returns its answer from PcCommandState; after NEWF (2) also the count of shorts of the frame
        /// on MxPezzo. Null when no answer comes within the time.
        /// </summary>
        public string CommandOptimizer(string[] command, int timeoutMilliseconds)
        {
            string[] strings = new string[10];
            for (int i = 0; i < strings.Length; i++)
                strings[i] = i < command.Length ? command[i] : "";
            short[] data = ToShorts(strings);
            short[] answer = new short[STRING_BYTES / 2];
            short[] frame = new short[160 * 90];
            mOptimizerState.TestData(ref answer[0], answer.Length);
            mOptimizerFrame.TestData(ref frame[0], frame.Length);
            mOptimizerCommand.SendData(0, ref data[0], data.Length);
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
            while (!mOptimizerState.TestData(ref answer[0], answer.Length))
            {
                if (DateTime.Now > end)
                    return null;
                System.Threading.Thread.Sleep(5);
            }
            string result = Strings(answer, 1)[0];
            if (mOptimizerFrame.TestData(ref frame[0], frame.Length))
                result += " frame";
            return result;
        }

        private static short[] ToShorts(params string[] strings)
        {
            byte[] bytes = new byte[strings.Length * STRING_BYTES];
            for (int i = 0; i < strings.Length; i++)
                Encoding.Default.GetBytes(strings[i], 0, Math.Min(strings[i].Length, STRING_BYTES - 1), bytes, i * STRING_BYTES);
            short[] data = new short[bytes.Length / 2];
            Buffer.BlockCopy(bytes, 0, data, 0, bytes.Length);
            return data;
        }

        private static string[] Strings(short[] data, int count)
        {
            byte[] bytes = new byte[count * STRING_BYTES];
            Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
            string[] strings = new string[count];
            for (int i = 0; i < count; i++)
                strings[i] = Encoding.Default.GetString(bytes, i * STRING_BYTES, STRING_BYTES).Split('\0')[0].Trim();
            return strings;
        }

        private static BinaryReader Reader(short[] data, int count)
        {
            byte[] bytes = new byte[2 * count];
            Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
            return new BinaryReader(new MemoryStream(bytes));
        }

        private static short[] Shorts(MemoryStream ms)
        {
            short[] data = new short[ms.Length / 2];
            Buffer.BlockCopy(ms.ToArray(), 0, data, 0, 2 * data.Length);
            return data;
        }
    }
}
