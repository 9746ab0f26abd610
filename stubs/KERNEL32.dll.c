/* Stand-in for the Windows KERNEL32 functions that Module1 calls: pointer encoding and critical
   sections, written for Linux. Built by Stubs.targets into KERNEL32.dll.so. */
#include <pthread.h>
#include <sched.h>
#include <stdint.h>
#include <sys/random.h>

/* The 40-byte Windows layout; zeroed memory is an unlocked section. */
typedef struct {
    void *DebugInfo;
    int32_t LockCount;
    int32_t RecursionCount;
    uintptr_t OwningThread;
    void *LockSemaphore;
    uintptr_t SpinCount;
} RTL_CRITICAL_SECTION;

static uintptr_t secret;

__attribute__((constructor)) static void init_secret(void)
{
    while (secret == 0 && getrandom(&secret, sizeof secret, 0) != sizeof secret)
        ;
}

void *EncodePointer(void *ptr) { return (void *)((uintptr_t)ptr ^ secret); }

void *DecodePointer(void *ptr) { return (void *)((uintptr_t)ptr ^ secret); }

/* Recursive for the owner; another thread waits until the owner has left as often as it entered. */
void EnterCriticalSection(RTL_CRITICAL_SECTION *section)
{
    uintptr_t self = (uintptr_t)pthread_self(), none = 0;
    if (__atomic_load_n(&section->OwningThread, __ATOMIC_ACQUIRE) == self) {
        section->RecursionCount++;
        return;
    }
    while (!__atomic_compare_exchange_n(&section->OwningThread, &none, self, 0, __ATOMIC_ACQUIRE, __ATOMIC_RELAXED)) {
        none = 0;
        sched_yield();
    }
    section->RecursionCount = 1;
}

void LeaveCriticalSection(RTL_CRITICAL_SECTION *section)
{
    if (--section->RecursionCount == 0)
        __atomic_store_n(&section->OwningThread, 0, __ATOMIC_RELEASE);
}
