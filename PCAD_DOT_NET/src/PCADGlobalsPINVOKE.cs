namespace PCAD_DOT_NET
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// P/Invoke entry points of the native PCADGlobals library for the wrapper classes.
    /// </summary>
    class PCADGlobalsPINVOKE
    {
        public class SWIGPendingException
        {
            /// <summary>
            /// Per thread, so an exception set during a native call on one thread never surfaces on
            /// another.
            /// </summary>
            [ThreadStatic]
            private static Exception pendingException;

            public static bool Pending
            {
                get { return pendingException != null; }
            }

            public static Exception Retrieve()
            {
                Exception e = pendingException;
                // Cleared on retrieval, so each pending exception is rethrown only once.
                pendingException = null;
                return e;
            }
        }

        /// <summary>
        /// HandleRef keeps the managed wrapper alive until the native call returns.
        /// </summary>
        [DllImport("PCADGlobals", EntryPoint = "delete_CFxEvalModeHandler")]
        public static extern void delete_CFxEvalModeHandler(HandleRef jarg1);

        [DllImport("PCADGlobals", EntryPoint = "CFxEvalModeHandler_DoEvalMode")]
        public static extern bool CFxEvalModeHandler_DoEvalMode(HandleRef jarg1);

        [DllImport("PCADGlobals", EntryPoint = "CFxEvalModeHandler_UndoEvalMode")]
        public static extern bool CFxEvalModeHandler_UndoEvalMode(HandleRef jarg1);
    }
}
