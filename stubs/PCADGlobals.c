/* Stand-in for PCADGlobals, the CAD program's native library: only the evaluation-mode handler
   that PCAD_DOT_NET.CFxEvalModeHandler wraps. Built into bin/libPCADGlobals.so. */
#include <stdlib.h>

typedef struct { int on; } CFxEvalModeHandler;

CFxEvalModeHandler *new_CFxEvalModeHandler(void) { return calloc(1, sizeof(CFxEvalModeHandler)); }

void delete_CFxEvalModeHandler(CFxEvalModeHandler *h) { free(h); }

int CFxEvalModeHandler_DoEvalMode(CFxEvalModeHandler *h)
{
    if (h->on)
        return 0;
    h->on = 1;
    return 1;
}

int CFxEvalModeHandler_UndoEvalMode(CFxEvalModeHandler *h)
{
    if (!h->on)
        return 0;
    h->on = 0;
    return 1;
}
