/*
 * Wraps a native eval-mode handler created through PCADGlobals, with ownership passed as true, and
 * checks that switching on and off each succeed only once, that a second Dispose is harmless and
 * that disposing clears the pointer.
 */
using System;
using System.Runtime.InteropServices;
using PCAD_DOT_NET;
using Xunit;

namespace Tests
{
    public class EvalModeTests
    {
        [DllImport("PCADGlobals")]
        static extern IntPtr new_CFxEvalModeHandler();

        [Fact]
        public void EvalModeGoesOnOnceAndOffOnce()
        {
            CFxEvalModeHandler handler = new CFxEvalModeHandler(new_CFxEvalModeHandler(), true);
            Assert.True(handler.DoEvalMode());
            Assert.False(handler.DoEvalMode());
            Assert.True(handler.UndoEvalMode());
            Assert.False(handler.UndoEvalMode());
            handler.Dispose();
            handler.Dispose();
            Assert.Equal(IntPtr.Zero, CFxEvalModeHandler.getCPtr(handler).Handle);
        }
    }
}
