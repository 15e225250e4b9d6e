/*
 * Stand-in for the machine's mail client behind Simple MAPI (mapi32.dll), for Mono on Linux.
 * MAPISendMail writes each message, with its recipients, subject, body and attachment paths,
 * into a new file in the folder that the environment setting TIGERLOADER_MAIL_DIR names, and
 * answers success. A message with no recipients is refused with MAPI_E_INVALID_RECIPS, one whose
 * attachment file does not exist with MAPI_E_ATTACHMENT_NOT_FOUND; without the folder it
 * answers MAPI_E_FAILURE.
 *
 *     gcc -shared -fPIC -o libmapi32.so mapi32.c
 *
 * AlmeLin.dll.config maps mapi32.dll to libmapi32.so.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <time.h>
#include <unistd.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_ATTACHMENT_NOT_FOUND 11
#define MAPI_E_INVALID_RECIPS 25

typedef struct {
    int32_t reserved;
    int32_t recip_class;
    const char *name;
    const char *address;
    int32_t eid_size;
    void *entry_id;
} MapiRecipDesc;

typedef struct {
    int32_t reserved;
    int32_t flags;
    int32_t position;
    const char *path_name;
    const char *file_name;
    void *file_type;
} MapiFileDesc;

typedef struct {
    int32_t reserved;
    const char *subject;
    const char *note_text;
    const char *message_type;
    const char *date_received;
    const char *conversation_id;
    int32_t flags;
    MapiRecipDesc *originator;
    int32_t recip_count;
    MapiRecipDesc *recips;
    int32_t file_count;
    MapiFileDesc *files;
} MapiMessage;

static const char *text(const char *s) { return s ? s : ""; }

uint32_t MAPISendMail(void *session, void *ui_param, MapiMessage *message, uint32_t flags, uint32_t reserved)
{
    static int count = 0;
    const char *folder = getenv("TIGERLOADER_MAIL_DIR");
    char path[4096];
    FILE *out;
    int i;

    (void)session; (void)ui_param; (void)flags; (void)reserved;
    if (!message)
        return MAPI_E_FAILURE;
    if (message->recip_count <= 0)
        return MAPI_E_INVALID_RECIPS;
    for (i = 0; i < message->file_count; i++)
        if (!message->files[i].path_name || access(message->files[i].path_name, R_OK) != 0)
            return MAPI_E_ATTACHMENT_NOT_FOUND;
    if (!folder)
        return MAPI_E_FAILURE;
    snprintf(path, sizeof path, "%s/mail-%ld-%d-%d.txt", folder, (long)time(NULL), (int)getpid(), ++count);
    out = fopen(path, "w");
    if (!out)
        return MAPI_E_FAILURE;
    for (i = 0; i < message->recip_count; i++)
        fprintf(out, "%s: %s <%s>\n", message->recips[i].recip_class == 2 ? "Cc" : "To",
                text(message->recips[i].name), text(message->recips[i].address));
    fprintf(out, "Subject: %s\n", text(message->subject));
    for (i = 0; i < message->file_count; i++)
        fprintf(out, "Attachment: %s\n", text(message->files[i].path_name));
    fprintf(out, "\n%s", text(message->note_text));
    return fclose(out) == 0 ? SUCCESS_SUCCESS : MAPI_E_FAILURE;
}
