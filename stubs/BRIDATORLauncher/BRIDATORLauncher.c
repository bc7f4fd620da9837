/* Stand-in for BRIDATORLauncher.dll, the native launcher of another program's exam engine, which
   is not here. It exports the functions that the DllImports name and does the plainest thing:
   nothing is launched, so LaunchTest reports that no item was presented. */

/* BRIDATOR_NO_ITEM_PRESENTED in the caller's return codes. */
#define BRIDATOR_NO_ITEM_PRESENTED 0

int LaunchTest(const char *unique_exam_id)
{
    (void)unique_exam_id;
    return BRIDATOR_NO_ITEM_PRESENTED;
}

/* Nothing is launched that test security could apply to; returns 0. */
int SetTestSecurity(int secured)
{
    (void)secured;
    return 0;
}

/* No Windows terminal-server session: session 0. */
unsigned long long GetWTSSessionId(void)
{
    return 0;
}

/* Returns a 4-byte BOOL, false: terminal services are not enabled here. */
int IsTerminalServicesEnabled(void)
{
    return 0;
}
