/* Stand-in for MAPI32.DLL (MAPISendDocuments), mapped by PDFDocumentComponents.dll.config.
 * No mail client exists here: the files handed over are appended, one path a line, to the file
 * named by MAPI_SENT_LOG (default /tmp/mapi-sent.txt). Returns 0 (SUCCESS_SUCCESS), or 2
 * (MAPI_E_FAILURE) when the log can't be written. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

unsigned int MAPISendDocuments(void *hwnd, const char *delim, const char *paths,
                               const char *names, unsigned int reserved)
{
    const char *log = getenv("MAPI_SENT_LOG");
    FILE *f = fopen(log && *log ? log : "/tmp/mapi-sent.txt", "a");
    if (!f)
        return 2;
    while (paths && *paths) {
        size_t n = strcspn(paths, delim && *delim ? delim : ";");
        fprintf(f, "%.*s\n", (int)n, paths);
        paths += n + (paths[n] ? 1 : 0);
    }
    return fclose(f) ? 2 : 0;
}
