/* Stand-in for Windows' User32.dll, built as libUser32.so beside ixdeTor.dll where Mono finds it:
   SetCursor keeps the cursor handle it is given and returns the previous one. */
static void *current_cursor;

void *SetCursor(void *cursor)
{
    void *previous = current_cursor;
    current_cursor = cursor;
    return previous;
}
