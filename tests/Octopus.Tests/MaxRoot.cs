using System;
using System.IO;
using Autodesk.Max;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Octopus.Tests
{
    /// <summary>
    /// Gives each test class its own 3ds Max folders (through OCTOPUS_MAX_ROOT) and a clean
    /// stand-in 3ds Max: no scripts recorded, no action tables, no open holds.
    /// </summary>
    public abstract class MaxRoot : IDisposable
    {
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "octopus-tests-" + Guid.NewGuid().ToString("N"));
        protected static Global Max => (Global)GlobalInterface.Instance;

        protected MaxRoot()
        {
            Environment.SetEnvironmentVariable("OCTOPUS_MAX_ROOT", Root);
            Max.Scripts.Clear();
            Max.Core.Tables.Clear();
            Max.Core.ViewTM = new Matrix3();
            while (Max.Hold.BeginDepth > 0) Max.Hold.Cancel();
            while (Max.Hold.SuperBeginDepth > 0) Max.Hold.SuperCancel();
        }

        /// <summary>Creates a folder of Dir's kind and returns it.</summary>
        protected static string Folder(string dir)
        {
            Directory.CreateDirectory(dir);
            return dir;
        }

        public void Dispose()
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }
    }
}
