/* Test stand-in for Compass.exe and beldezo.exe: a native program, so that Mono names its process
   after the file as the pre-loader looks for it. It appends its arguments as one line to
   <its own path>.log; as beldezo it then exits after a second (the pre-loader subscribes to Exited only
   after EnableRaisingEvents, as a browser gives it time to), as Compass it stays up to two minutes. */
#include <stdio.h>
#include <string.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    char path[4096];
    ssize_t n = readlink("/proc/self/exe", path, sizeof path - 5);
    if (n < 0) return 1;
    strcpy(path + n, ".log");
    FILE *log = fopen(path, "a");
    for (int i = 1; i < argc; i++) fprintf(log, i > 1 ? " %s" : "%s", argv[i]);
    fputc('\n', log);
    fclose(log);
    sleep(strstr(path, "beldezo") ? 1 : 120);
    return 0;
}
