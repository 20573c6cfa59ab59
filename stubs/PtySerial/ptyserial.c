/* Stand-in for a serial port's modem lines on a pseudo terminal. Linux answers the modem-control
 * ioctls (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC) on a pty with ENOTTY, and Mono's SerialPort.Open then
 * fails; preloaded (LD_PRELOAD), this library lets those calls succeed with all lines low, so a socat
 * pty pair works as a serial cable. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl) real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET) *(int *)arg = 0;
        return 0;
    }
    return result;
}
