/*
 * Stand-in for Windows' kernel32, for running LtsBoot under Mono on Linux only.
 * Built with gcc into libkernel32.so beside LtsBoot.dll (see kernel32.targets); Windows loads
 * its own kernel32.dll instead. It holds only the functions that src/NativeMethods.cs imports,
 * doing their work with dlopen, dlsym, dlclose and uname. Failures leave errno set, which Mono
 * hands to Marshal.GetLastWin32Error for the imports marked SetLastError.
 */
#include <dlfcn.h>
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include <sys/utsname.h>

/* The ANSI OSVERSIONINFOEX, laid out as NativeMethods.OSVERSIONINFOEX. */
typedef struct
{
    unsigned int dwOSVersionInfoSize;
    unsigned int dwMajorVersion;
    unsigned int dwMinorVersion;
    unsigned int dwBuildNumber;
    unsigned int dwPlatformId;
    char szCSDVersion[128];
    unsigned short wServicePackMajor;
    unsigned short wServicePackMinor;
    unsigned short wSuiteMask;
    unsigned char wProductType;
    unsigned char wReserved;
} OSVERSIONINFOEX;

/* The head of SYSTEM_INFO: only the architecture code is set. */
typedef struct
{
    unsigned short wProcessorArchitecture;
} SYSTEM_INFO;

void *LoadLibrary(const char *path)
{
    errno = 0;
    void *handle = dlopen(path, RTLD_NOW);
    if (handle == NULL && errno == 0)
    {
        errno = ENOENT;
    }
    return handle;
}

void *GetProcAddress(void *handle, const char *name)
{
    void *proc = dlsym(handle, name);
    if (proc == NULL)
    {
        errno = ENOENT;
    }
    return proc;
}

int FreeLibrary(void *handle)
{
    if (dlclose(handle) != 0)
    {
        errno = EINVAL;
        return 0;
    }
    return 1;
}

int GetVersionEx(OSVERSIONINFOEX *info)
{
    struct utsname name;
    if (info->dwOSVersionInfoSize != sizeof(OSVERSIONINFOEX) || uname(&name) != 0)
    {
        errno = EINVAL;
        return 0;
    }
    sscanf(name.release, "%u.%u.%u", &info->dwMajorVersion, &info->dwMinorVersion, &info->dwBuildNumber);
    info->wProductType = 1; /* VER_NT_WORKSTATION */
    return 1;
}

void GetNativeSystemInfo(SYSTEM_INFO *info)
{
    struct utsname name;
    unsigned short arch = 0xFFFF;
    if (uname(&name) == 0)
    {
        if (strcmp(name.machine, "x86_64") == 0)
        {
            arch = 9;
        }
        else if (strcmp(name.machine, "i386") == 0 || strcmp(name.machine, "i686") == 0)
        {
            arch = 0;
        }
        else if (strcmp(name.machine, "ia64") == 0)
        {
            arch = 6;
        }
        else if (strcmp(name.machine, "aarch64") == 0)
        {
            arch = 12;
        }
    }
    info->wProcessorArchitecture = arch;
}

void GetSystemInfo(SYSTEM_INFO *info)
{
    GetNativeSystemInfo(info);
}
