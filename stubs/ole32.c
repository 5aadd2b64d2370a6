/* Stand-in for ole32's CoCreateInstance, which Mono calls for `new` of a COM class: it hands the
   class id to the factory that the LanlaZa stand-in registered at start. Built into bin/libole32.so. */
#include <stddef.h>

typedef void *(*ClassFactory)(const void *clsid);

static ClassFactory factory;

void RegisterClassFactory(ClassFactory f) { factory = f; }

int CoCreateInstance(const void *clsid, void *outer, unsigned context, const void *iid, void **object)
{
    *object = factory ? factory(clsid) : NULL;
    return *object ? 0 : (int)0x80040154; /* REGDB_E_CLASSNOTREG */
}
