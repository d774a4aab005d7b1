/*
 * Thin static wrappers over the 3ds Max hold system reached through GlobalInterface, plus two
 * helpers that close every open hold at once.
 */
using Autodesk.Max;

namespace Octopus
{
    public static class TheHold
    {
		static IGlobal Global = GlobalInterface.Instance;
        public static void BeginHold()
        {
            Global.TheHold.Begin();
        }

        public static void BeginSuperHold()
        {
            Global.TheHold.SuperBegin();
        }

        public static void CancelHold()
        {
            Global.TheHold.Cancel();
        }

        public static void AcceptHold()
        {
            Global.TheHold.Accept("Accept");
        }

        public static void BulkHoldAccept()
        {
            // Each depth is read once before its loop, so exactly the holds open at the start are
            // accepted, normal holds before super holds.
            int z = Global.TheHold.BeginDepth;
            for (int i = 0; i < z; i++)
            {
                Global.TheHold.Accept("Accept");
            }

            int q = Global.TheHold.SuperBeginDepth;
            for (int i = 0; i < q; i++)
            {
                Global.TheHold.SuperAccept("Accept");
            }
        }

        public static void BulkHoldCancel()
        {
            // Same order as BulkHoldAccept, but the held changes are discarded instead of kept.
            int z = Global.TheHold.BeginDepth;
            for (int i = 0; i < z; i++)
            {
                Global.TheHold.Cancel();
            }

            int q = Global.TheHold.SuperBeginDepth;
            for (int i = 0; i < q; i++)
            {
                Global.TheHold.SuperCancel();
            }
        }
    }
}
