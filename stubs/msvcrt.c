/* Stand-in for the C runtime (msvcrt) functions that Module1 calls, written over glibc.
   Built by Stubs.targets into msvcrt.so. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/random.h>

uintptr_t __security_cookie;

void delete(void *ptr) { free(ptr); }

void FreeMemory(void *ptr) { free(ptr); }

/* An exception_ptr is 16 bytes. */
void __ExceptionPtrCopy(void *destination, const void *source) { memcpy(destination, source, 16); }

/* The runtime's exit processing without ending the process. */
void _cexit(void) { fflush(NULL); }

void __security_init_cookie(void)
{
    while (__security_cookie == 0 && getrandom(&__security_cookie, sizeof __security_cookie, 0) != sizeof __security_cookie)
        ;
}
