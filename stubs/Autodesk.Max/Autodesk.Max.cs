// Stand-in for 3ds Max's managed SDK (Autodesk.Max), which only exists inside 3ds Max.
// It holds only the types and members that Octopus calls, and is not a rebuilt 3ds Max:
// the listener prints to standard output, scripts are recorded instead of run, the undo hold
// keeps real depths, the action manager serves the tables a caller puts into it, the vector
// and matrix types do real arithmetic, and redraws, accelerators and windows do nothing visible.
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Max.MAXScript;

namespace Autodesk.Max.MAXScript
{
    public enum ScriptSource { Dynamic }
}

namespace Autodesk.Max.MaxPlus
{
    // Octopus imports this namespace; nothing of it is called.
    internal static class Namespace { }
}

namespace Autodesk.Max.Wrappers
{
    // Octopus imports this namespace; nothing of it is called.
    internal static class Namespace { }
}

namespace Autodesk.Max
{
    public static class GlobalInterface
    {
        public static IGlobal Instance { get; } = new Global();
    }

    public interface IGlobal
    {
        IInterface13 COREInterface13 { get; }
        IInterface14 COREInterface14 { get; }
        IListener TheListener { get; }
        IHold TheHold { get; }
        IRayFactory Ray { get; }
        IPoint3Factory Point3 { get; }
        IDPoint3Factory DPoint3 { get; }
        IMatrix3Factory Matrix3 { get; }
        bool FileinScriptEx(string file, IntPtr errorWindow, bool quiet);
        bool ExecuteMAXScriptScript(string script, ScriptSource source, bool quietErrors, object result, bool logQuietErrors);
        void DisableAccelerators();
        void EnableAccelerators();
        IDPoint3 Normalize(IDPoint3 p);
        IMatrix3 Inverse(IMatrix3 m);
    }

    public interface IInterface13
    {
        IIActionManager ActionManager { get; }
        IViewExp ActiveViewExp { get; }
        int SelNodeCount { get; }
        INode GetSelNode(int index);
        void DisableSceneRedraw();
        void EnableSceneRedraw();
        void ForceCompleteRedraw(bool doDisabled);
    }

    public interface IInterface14 : IInterface13 { }

    public interface IListener { IEditStream EditStream { get; } }

    public interface IEditStream { void Printf(string text); }

    public interface IHold
    {
        int BeginDepth { get; }
        int SuperBeginDepth { get; }
        void Begin();
        void SuperBegin();
        void Accept(string name);
        void Cancel();
        void SuperAccept(string name);
        void SuperCancel();
    }

    public interface IIActionManager
    {
        int NumActionTables { get; }
        IActionTable GetTable(int index);
    }

    public interface IActionTable
    {
        int Count { get; }
        string Name { get; }
        uint ContextId { get; }
        IActionItem GetActionByIndex(int index);
    }

    public interface IActionItem
    {
        int Id_ { get; }
        string ButtonText { get; }
        string DescriptionText { get; }
        string CategoryText { get; }
        IMacroEntry MacroScript { get; }
    }

    public interface IMacroEntry
    {
        string Name { get; }
        string Category { get; }
        string ButtonText { get; }
    }

    public interface INode { IMatrix3 GetNodeTM(int time, object valid); }

    public interface IViewExp
    {
        IMatrix3 AffineTM { get; }
        float GetScreenScaleFactor(IPoint3 at);
    }

    public interface IPoint3
    {
        float X { get; set; }
        float Y { get; set; }
        float Z { get; set; }
        IPoint3 MultiplyBy(float f);
    }

    public interface IDPoint3
    {
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
    }

    public interface IRay
    {
        IPoint3 P { get; set; }
        IPoint3 Dir { get; set; }
    }

    public interface IMatrix3
    {
        IPoint3 Trans { get; }
        IPoint3 GetRow(int row);
        void IdentityMatrix();
    }

    public interface IRayFactory { IRay Create(); }
    public interface IPoint3Factory { IPoint3 Create(float x, float y, float z); }
    public interface IDPoint3Factory { IDPoint3 Create(double x, double y, double z); }
    public interface IMatrix3Factory { IMatrix3 Create(); }

    /// <summary>
    /// The one global instance. Scripts records the text of every script run through
    /// ExecuteMAXScriptScript or FileinScriptEx, in order.
    /// </summary>
    public class Global : IGlobal, IListener, IEditStream, IRayFactory, IPoint3Factory, IDPoint3Factory, IMatrix3Factory
    {
        public List<string> Scripts { get; } = new List<string>();
        public Interface Core { get; } = new Interface();
        public Hold Hold { get; } = new Hold();

        public IInterface13 COREInterface13 => Core;
        public IInterface14 COREInterface14 => Core;
        public IListener TheListener => this;
        public IEditStream EditStream => this;
        public IHold TheHold => Hold;
        public IRayFactory Ray => this;
        public IPoint3Factory Point3 => this;
        public IDPoint3Factory DPoint3 => this;
        public IMatrix3Factory Matrix3 => this;

        public void Printf(string text) { Console.Write(text); }

        public bool FileinScriptEx(string file, IntPtr errorWindow, bool quiet)
        {
            if (!File.Exists(file)) return false;
            Scripts.Add(File.ReadAllText(file));
            return true;
        }

        public bool ExecuteMAXScriptScript(string script, ScriptSource source, bool quietErrors, object result, bool logQuietErrors)
        {
            // Always returns true and ignores the source, both error flags and the result object;
            // 3ds Max instead runs the script and returns false when it raises an error.
            Scripts.Add(script);
            return true;
        }

        public void DisableAccelerators() { }
        public void EnableAccelerators() { }

        public IDPoint3 Normalize(IDPoint3 p)
        {
            double length = Math.Sqrt(p.X * p.X + p.Y * p.Y + p.Z * p.Z);
            return new DPoint3(p.X / length, p.Y / length, p.Z / length);
        }

        public IMatrix3 Inverse(IMatrix3 m) { return ((Matrix3)m).Inverse(); }

        IRay IRayFactory.Create() { return new Ray(); }
        IPoint3 IPoint3Factory.Create(float x, float y, float z) { return new Point3(x, y, z); }
        IDPoint3 IDPoint3Factory.Create(double x, double y, double z) { return new DPoint3(x, y, z); }
        IMatrix3 IMatrix3Factory.Create() { return new Matrix3(); }
    }

    /// <summary>
    /// The core interface. Tables, the active viewport's transform and the selection are what a
    /// caller put in; none by default, and the identity transform.
    /// </summary>
    public class Interface : IInterface14, IIActionManager, IViewExp
    {
        public List<IActionTable> Tables { get; } = new List<IActionTable>();
        public List<INode> Selection { get; } = new List<INode>();
        public Matrix3 ViewTM { get; set; } = new Matrix3();
        public float ScreenScaleFactor { get; set; } = 100;

        public IIActionManager ActionManager => this;
        public IViewExp ActiveViewExp => this;
        public int SelNodeCount => Selection.Count;
        public INode GetSelNode(int index) { return Selection[index]; }
        public void DisableSceneRedraw() { }
        public void EnableSceneRedraw() { }
        public void ForceCompleteRedraw(bool doDisabled) { }

        public int NumActionTables => Tables.Count;
        public IActionTable GetTable(int index) { return Tables[index]; }

        public IMatrix3 AffineTM => ViewTM;
        /// <summary>
        /// Ignores the point and returns the settable ScreenScaleFactor, 100 unless changed; in 3ds
        /// Max the factor depends on the viewport and on where the given point lies in it.
        /// </summary>
        public float GetScreenScaleFactor(IPoint3 at) { return ScreenScaleFactor; }
    }

    public class Hold : IHold
    {
        public int BeginDepth { get; private set; }
        public int SuperBeginDepth { get; private set; }
        public void Begin() { BeginDepth++; }
        public void SuperBegin() { SuperBeginDepth++; }
        public void Accept(string name) { if (BeginDepth > 0) BeginDepth--; }
        public void Cancel() { if (BeginDepth > 0) BeginDepth--; }
        public void SuperAccept(string name) { if (SuperBeginDepth > 0) SuperBeginDepth--; }
        public void SuperCancel() { if (SuperBeginDepth > 0) SuperBeginDepth--; }
    }

    public class ActionTable : IActionTable
    {
        public List<IActionItem> Actions { get; } = new List<IActionItem>();
        public string Name { get; set; }
        public uint ContextId { get; set; }
        public int Count => Actions.Count;
        public IActionItem GetActionByIndex(int index) { return Actions[index]; }
    }

    public class ActionItem : IActionItem
    {
        public int Id_ { get; set; }
        public string ButtonText { get; set; }
        public string DescriptionText { get; set; }
        public string CategoryText { get; set; }
        public IMacroEntry MacroScript { get; set; }
    }

    public class MacroEntry : IMacroEntry
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public string ButtonText { get; set; }
    }

    public class Point3 : IPoint3
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public Point3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public IPoint3 MultiplyBy(float f) { return new Point3(X * f, Y * f, Z * f); }
    }

    public class DPoint3 : IDPoint3
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public DPoint3(double x, double y, double z) { X = x; Y = y; Z = z; }
    }

    public class Ray : IRay
    {
        public IPoint3 P { get; set; }
        public IPoint3 Dir { get; set; }
    }

    /// <summary>
    /// An affine transform of four rows of three: rows 0 to 2 the axes, row 3 the translation.
    /// </summary>
    public class Matrix3 : IMatrix3
    {
        public float[,] M = new float[4, 3];

        public Matrix3() { IdentityMatrix(); }

        public Matrix3(IPoint3 row0, IPoint3 row1, IPoint3 row2, IPoint3 row3)
        {
            IPoint3[] rows = { row0, row1, row2, row3 };
            for (int i = 0; i < 4; i++) { M[i, 0] = rows[i].X; M[i, 1] = rows[i].Y; M[i, 2] = rows[i].Z; }
        }

        public IPoint3 Trans => GetRow(3);

        public IPoint3 GetRow(int row) { return new Point3(M[row, 0], M[row, 1], M[row, 2]); }

        public void IdentityMatrix()
        {
            M = new float[4, 3];
            M[0, 0] = M[1, 1] = M[2, 2] = 1;
        }

        public Matrix3 Inverse()
        {
            double det = M[0, 0] * (M[1, 1] * M[2, 2] - M[1, 2] * M[2, 1])
                       - M[0, 1] * (M[1, 0] * M[2, 2] - M[1, 2] * M[2, 0])
                       + M[0, 2] * (M[1, 0] * M[2, 1] - M[1, 1] * M[2, 0]);
            Matrix3 r = new Matrix3();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    // cofactor of (j, i), transposed
                    int r0 = (j + 1) % 3, r1 = (j + 2) % 3, c0 = (i + 1) % 3, c1 = (i + 2) % 3;
                    r.M[i, j] = (float)((M[r0, c0] * M[r1, c1] - M[r0, c1] * M[r1, c0]) / det);
                }
            for (int j = 0; j < 3; j++)
                r.M[3, j] = -(M[3, 0] * r.M[0, j] + M[3, 1] * r.M[1, j] + M[3, 2] * r.M[2, j]);
            return r;
        }
    }
}
