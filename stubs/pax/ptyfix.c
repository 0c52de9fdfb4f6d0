/* Stand-in helper for the PAX device on a pty: LD_PRELOAD shim so that Mono 6.8's SerialPort.Open works on a pseudo-terminal (its modem-line ioctls fail there with ENOTTY, which Mono takes as an error). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r == -1 && errno == ENOTTY && (req == TIOCMGET || req == TIOCMSET))
    {
        if (req == TIOCMGET) *(int *)arg = 0;  /* no modem lines on a pty */
        r = 0;
    }
    return r;
}
