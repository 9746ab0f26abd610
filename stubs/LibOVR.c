/* Stand-in for the head-mounted-display SDK's native library (LibOVR): only the reference
   counting and device-handle closing that Module1 calls. Built by Stubs.targets into LibOVR.so. */
#include <stdlib.h>

typedef struct {
    void *vtable;
    int RefCount;
} RefCountImplCore;

void ReleaseRefCount(RefCountImplCore *obj)
{
    if (__atomic_sub_fetch(&obj->RefCount, 1, __ATOMIC_ACQ_REL) == 0)
        free(obj);
}

/* A DeviceHandle's first 8 bytes point at the device's reference-counted record. */
void CloseDeviceHandle(RefCountImplCore **handle)
{
    if (*handle) {
        ReleaseRefCount(*handle);
        *handle = NULL;
    }
}
