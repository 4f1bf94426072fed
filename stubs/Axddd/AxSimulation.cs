// Stand-in for the 3D simulator ActiveX control: the AxHost wrapper Axddd.AxSimulation over the native
// pellator.SimulationClass, a renderer that cannot run here. It draws nothing. Load reads the joints
// (<joint name type min max home/>, type 0 rotary, 1 linear) and bodies (<body name/>) of the world file;
// it keeps the positions, speeds and ramps each axis is sent, the objects made or removed, their
// attachments and moves, the refresh rate and the collision file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using pellator;

namespace Axddd
{
    /// <summary>
    /// Derives from Control, unlike an AxHost wrapper of an ActiveX control, so no native control
    /// is created and this class has no OcxState or BeginInit and EndInit of its own.
    /// </summary>
    public class AxSimulation : Control
    {
        class Joint
        {
            internal string Name;
            internal int Type;
            internal double Min, Max, Home, Pos, Vel, Acc, Dec;
        }

        private readonly List<Joint> _joints = new List<Joint>();
        private readonly Dictionary<string, SimObject> _bodies = new Dictionary<string, SimObject>();
        private readonly Dictionary<string, string> _parents = new Dictionary<string, string>();
        private readonly Matrix _camera = new Matrix();
        private string _collision;
        private int _refreshRate;

        public void Load(string filename)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            Unload();
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("//joint"))
            {
                Joint j = new Joint();
                j.Name = e.GetAttribute("name");
                j.Type = Int32.Parse(e.GetAttribute("type"), CultureInfo.InvariantCulture);
                j.Min = Number(e, "min");
                j.Max = Number(e, "max");
                j.Home = j.Pos = Number(e, "home");
                _joints.Add(j);
                _bodies[j.Name] = new Body(this, j.Name);
            }
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("//body"))
            {
                _bodies[e.GetAttribute("name")] = new Body(this, e.GetAttribute("name"));
            }
        }

        private static double Number(XmlElement e, string name)
        {
            string s = e.GetAttribute(name);
            return s.Length == 0 ? 0 : Double.Parse(s, CultureInfo.InvariantCulture);
        }

        public void Unload()
        {
            _joints.Clear();
            _bodies.Clear();
            _parents.Clear();
        }

        public void Tick() { }
        public void Fit() { }
        public void SetRefreshRate(int rate) { _refreshRate = rate; }

        /// <summary>The joint's handle, -1 if the world has no joint of that name.</summary>
        public int CreateHandle(string name) { return _joints.FindIndex(j => j.Name == name); }

        public int GetType(int handle) { return _joints[handle].Type; }
        public double GetHome(int handle) { return _joints[handle].Home; }
        public double GetMin(int handle) { return _joints[handle].Min; }
        public double GetMax(int handle) { return _joints[handle].Max; }
        public double GetPos(int handle) { return _joints[handle].Pos; }
        public double GetVel(int handle) { return _joints[handle].Vel; }
        public void SetPos(int handle, double value) { _joints[handle].Pos = value; }
        public void SetVel(int handle, double value) { _joints[handle].Vel = value; }
        public void SetAcc(int handle, double value) { _joints[handle].Acc = value; }
        public void SetDec(int handle, double value) { _joints[handle].Dec = value; }
        /// <summary>Nothing is animated: the axis stands at once where it is sent.</summary>
        public void MoveAxis(int handle, double value) { _joints[handle].Pos = value; }
        public void StopAxis(int handle) { }

        public void Attach(string parent, string child) { _parents[child] = parent; }
        public void Detach(string parent, string child)
        {
            string p;
            if (_parents.TryGetValue(child, out p) && p == parent)
            {
                _parents.Remove(child);
            }
        }

        public int LoadCollision(string filename)
        {
            if (!File.Exists(filename))
            {
                return -1;
            }
            _collision = filename;
            return 0;
        }

        public void UnloadCollision() { _collision = null; }

        public SimMatrix CreateMatrix() { return new Matrix(); }
        public SimAppearance CreateAppearance() { return new Appearance(); }

        public SimObject GetBody(string id)
        {
            SimObject b;
            return _bodies.TryGetValue(id, out b) ? b : null;
        }

        public SimObject CreateBox(string name, double x, double y, double z, SimAppearance app)
        {
            Body b = new Body(this, name);
            b.SetOverlayAppearance(app);
            _bodies[name] = b;
            return b;
        }

        public bool MoveObject(string id, SimMatrix mtx)
        {
            if (id != "camera" && !_bodies.ContainsKey(id))
            {
                return false;
            }
            ((Matrix)mtx).CopyTo(id == "camera" ? _camera : (Matrix)_bodies[id].GetAbsoluteTransform());
            return true;
        }

        public bool RemoveObject(string id, bool removeChildren)
        {
            if (!_bodies.Remove(id))
            {
                return false;
            }
            _parents.Remove(id);
            foreach (KeyValuePair<string, string> p in new List<KeyValuePair<string, string>>(_parents))
            {
                if (p.Value == id)
                {
                    _parents.Remove(p.Key);
                    if (removeChildren)
                    {
                        RemoveObject(p.Key, true);
                    }
                }
            }
            return true;
        }

        public Workspace CreateWorkspace(double precision) { return new Space(this); }
        public void RemoveWorkspace(Workspace ws) { }

        /// <summary>A body of the world, a box or a piece: its appearance and transform.</summary>
        public class Body : SimObject
        {
            private readonly AxSimulation _owner;
            private readonly Matrix _transform = new Matrix();
            public readonly string Name;
            public SimAppearance Appearance;

            internal Body(AxSimulation owner, string name) { _owner = owner; Name = name; }
            public void SetOverlayAppearance(SimAppearance app) { Appearance = app; }
            public void RemoveOverlayAppearance() { Appearance = null; }
            public SimMatrix GetAbsoluteTransform() { return _transform; }
            public void Move(SimMatrix mtx) { ((Matrix)mtx).CopyTo(_transform); }

            internal Body Split(string newName)
            {
                Body b = new Body(_owner, newName);
                _owner._bodies[newName] = b;
                return b;
            }
        }

        /// <summary>The colours and transparency an appearance is given.</summary>
        public class Appearance : SimAppearance
        {
            public int Diffuse, Ambient, Emissive;
            public double Transparency, DiffuseOverlay, AmbientOverlay, EmissiveOverlay, TransparencyOverlay;
            public void SetDiffuse(int color) { Diffuse = color; }
            public void SetAmbient(int color) { Ambient = color; }
            public void SetEmissive(int color) { Emissive = color; }
            public void SetTransparency(double value) { Transparency = value; }
            public void SetDiffuseOverlay(double overlay) { DiffuseOverlay = overlay; }
            public void SetAmbientOverlay(double overlay) { AmbientOverlay = overlay; }
            public void SetEmissiveOverlay(double overlay) { EmissiveOverlay = overlay; }
            public void SetTransparencyOverlay(double overlay) { TransparencyOverlay = overlay; }
        }

        /// <summary>A 4x4 transform, row-major; rotations are given in degrees.</summary>
        public class Matrix : SimMatrix
        {
            public readonly double[] Values = new double[16];

            public Matrix() { SetToIdentity(); }

            internal void CopyTo(Matrix m) { Array.Copy(Values, m.Values, 16); }

            public void SetToIdentity()
            {
                Array.Clear(Values, 0, 16);
                Values[0] = Values[5] = Values[10] = Values[15] = 1;
            }

            public void SetTranslation(double x, double y, double z)
            {
                Values[3] = x;
                Values[7] = y;
                Values[11] = z;
            }

            public void SetValue(int index, double value) { Values[index] = value; }
            public void SetRotationX(double degree) { Rotation(degree, 5, 6, 9, 10); }
            public void SetRotationY(double degree) { Rotation(degree, 10, 8, 2, 0); }
            public void SetRotationZ(double degree) { Rotation(degree, 0, 1, 4, 5); }

            private void Rotation(double degree, int cc, int ms, int ps, int cc2)
            {
                double r = degree * Math.PI / 180;
                SetToIdentity();
                Values[cc] = Values[cc2] = Math.Cos(r);
                Values[ms] = -Math.Sin(r);
                Values[ps] = Math.Sin(r);
            }

            public void Multiply(SimMatrix m)
            {
                double[] b = ((Matrix)m).Values;
                double[] r = new double[16];
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        for (int k = 0; k < 4; k++)
                            r[i * 4 + j] += Values[i * 4 + k] * b[k * 4 + j];
                Array.Copy(r, Values, 16);
            }

            public void SetAxisAngle(double x, double y, double z, double a) { throw new NotSupportedException(); }
            public void MultiplyArrays(object m) { throw new NotSupportedException(); }
            public void Invert() { throw new NotSupportedException(); }
        }

        /// <summary>The pieces (bodies that can be cut) and tools of a workspace.</summary>
        public class Space : Workspace
        {
            private readonly AxSimulation _owner;
            public readonly List<piece> Pieces = new List<piece>();
            public readonly List<tool> Tools = new List<tool>();

            internal Space(AxSimulation owner) { _owner = owner; }

            public piece CreatePiece(SimObject body)
            {
                Piece p = new Piece((Body)body);
                Pieces.Add(p);
                return p;
            }

            public tool CreateTool(SimObject body)
            {
                Tool t = new Tool((Body)body);
                Tools.Add(t);
                return t;
            }

            public void RemovePiece(piece piece) { Pieces.Remove(piece); }
            public void RemoveTool(tool tool) { Tools.Remove(tool); }
        }

        public class Piece : piece
        {
            public readonly Body Body;

            internal Piece(Body body) { Body = body; }
            public void Dispose() { }

            public piece SplitPlane(string newPieceName, double nx, double ny, double nz, double px, double py, double pz, bool cut)
            {
                return new Piece(Body.Split(newPieceName));
            }

            public piece SplitPoint(string newPieceName, double px, double py, double pz) { throw new NotSupportedException(); }
            public void CreateCollisionStructure(double delta) { throw new NotSupportedException(); }
            public void PrintCollisionStructure() { throw new NotSupportedException(); }
            public void UpdateCollisionStructure(double delta) { throw new NotSupportedException(); }
            public void RemoveCollisionStructure() { throw new NotSupportedException(); }
            public int LoadCollision(string filename, string pieceId) { throw new NotSupportedException(); }
        }

        public class Tool : tool
        {
            public readonly Body Body;
            internal Tool(Body body) { Body = body; }
            public void Dispose() { }
        }
    }
}
