/*
 * Wraps a native eval-mode handler, forwarding DoEvalMode and UndoEvalMode to PCADGlobalsPINVOKE
 * with a stored native pointer. Disposal, explicit or by finalizer, deletes the native object only
 * if this wrapper owns it, then zeroes the pointer. Native errors pending after a call are
 * rethrown as managed exceptions.
 */
namespace PCAD_DOT_NET
{
    using System;
    using System.Runtime.InteropServices;

    public class CFxEvalModeHandler : IDisposable
    {
        private HandleRef swigCPtr;
        /// <summary>
        /// When true, disposal deletes the native object; otherwise the pointer is only dropped.
        /// </summary>
        protected bool swigCMemOwn;
        private object locker = new object();

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public CFxEvalModeHandler(global::System.IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static HandleRef getCPtr(CFxEvalModeHandler obj)
        {
            // A null wrapper yields a zero pointer for native calls.
            return (obj == null) 
                ? new HandleRef(null, IntPtr.Zero) 
                : obj.swigCPtr;
        }

        ~CFxEvalModeHandler()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                if (swigCPtr.Handle != global::System.IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        // Clearing ownership first, with the zero-handle check, stops a repeat
                        // Dispose or the finalizer from deleting twice.
                        swigCMemOwn = false;
                        PCADGlobalsPINVOKE.delete_CFxEvalModeHandler(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
                }
            }
        }

        public virtual bool DoEvalMode()
        {
            bool ret = PCADGlobalsPINVOKE.CFxEvalModeHandler_DoEvalMode(swigCPtr);
            // Native failures are queued as pending exceptions; one is thrown here and ret is
            // discarded.
            if (PCADGlobalsPINVOKE.SWIGPendingException.Pending) throw PCADGlobalsPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public virtual bool UndoEvalMode()
        {
            bool ret = PCADGlobalsPINVOKE.CFxEvalModeHandler_UndoEvalMode(swigCPtr);
            if (PCADGlobalsPINVOKE.SWIGPendingException.Pending) throw PCADGlobalsPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }
    }
}
