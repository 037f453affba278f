/*
 * Stand-in for the Windows system library kernel32 under Mono on Linux: SetConsoleCtrlHandler only
 * (017's console program registers its close handler with it). The console events come from
 * signals here: SIGINT is CTRL_C_EVENT, SIGHUP CTRL_CLOSE_EVENT, SIGTERM CTRL_SHUTDOWN_EVENT. The
 * handlers run on a thread of their own, the last registered first, until one returns TRUE; when
 * none does, the process ends as the signal's default action ends it (as the system's default
 * handler ends a Windows process).
 * Built by 017's project into its output folder as libKernel32.so (Mono finds it for "Kernel32").
 */
#include <pthread.h>
#include <signal.h>
#include <string.h>
#include <unistd.h>

typedef int (*handler_routine)(unsigned int ctrl_type);

#define MAX_HANDLERS 16

static handler_routine handlers[MAX_HANDLERS];
static int handler_count;
static int signal_pipe[2] = { -1, -1 };
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static unsigned int ctrl_type_of(int sig)
{
    switch (sig)
    {
    case SIGINT: return 0;  /* CTRL_C_EVENT */
    case SIGHUP: return 2;  /* CTRL_CLOSE_EVENT */
    default: return 6;      /* CTRL_SHUTDOWN_EVENT */
    }
}

static void on_signal(int sig)
{
    unsigned char s = (unsigned char)sig;
    ssize_t r = write(signal_pipe[1], &s, 1);
    (void)r;
}

static void *dispatch(void *arg)
{
    unsigned char s;
    (void)arg;
    while (read(signal_pipe[0], &s, 1) == 1)
    {
        int handled = 0;
        pthread_mutex_lock(&lock);
        for (int i = handler_count - 1; i >= 0 && !handled; i--)
            handled = handlers[i](ctrl_type_of(s));
        pthread_mutex_unlock(&lock);
        if (!handled)
        {
            signal(s, SIG_DFL);
            raise(s);
        }
    }
    return NULL;
}

static int start_dispatch(void)
{
    pthread_t thread;
    struct sigaction sa;
    if (pipe(signal_pipe) != 0)
        return 0;
    if (pthread_create(&thread, NULL, dispatch, NULL) != 0)
        return 0;
    pthread_detach(thread);
    memset(&sa, 0, sizeof sa);
    sa.sa_handler = on_signal;
    sigemptyset(&sa.sa_mask);
    sigaction(SIGINT, &sa, NULL);
    sigaction(SIGHUP, &sa, NULL);
    sigaction(SIGTERM, &sa, NULL);
    return 1;
}

/* BOOL SetConsoleCtrlHandler(PHANDLER_ROUTINE HandlerRoutine, BOOL Add) */
int SetConsoleCtrlHandler(handler_routine routine, int add)
{
    int ok = 1;
    pthread_mutex_lock(&lock);
    if (routine == NULL)
        ok = 0; /* ignoring CTRL+C for the whole process: not stood in for (no caller asks) */
    else if (add)
    {
        if (signal_pipe[0] < 0 && !start_dispatch())
            ok = 0;
        else if (handler_count < MAX_HANDLERS)
            handlers[handler_count++] = routine;
        else
            ok = 0;
    }
    else
    {
        ok = 0;
        for (int i = 0; i < handler_count; i++)
        {
            if (handlers[i] == routine)
            {
                memmove(&handlers[i], &handlers[i + 1], (handler_count - i - 1) * sizeof handlers[0]);
                handler_count--;
                ok = 1;
                break;
            }
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}
