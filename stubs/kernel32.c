/*
 * Stand-in for the four kernel32 calls the program makes (GetLogicalDriveStrings, CreateFile,
 * DeviceIoControl, CloseHandle) and for the USB storage device behind them, for systems that
 * are not Windows. It is not the Windows API: it serves one drive per disk-image file in the
 * folder that KERNEL32_STUB_DIR names. Drive X is the image X.img; X.id beside it holds the
 * identification bytes that the device answers to INQUIRY, from byte 8 of the answer on.
 * Blocks are 512 bytes. Mono loads it through the dllmap in the program's App.config.
 */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define BLOCK_SIZE 512
#define HANDLE_BASE 0x100
#define MAX_HANDLES 64

typedef struct {
    uint16_t Length;
    uint8_t ScsiStatus, PathId, TargetId, Lun, CdbLength, SenseInfoLength, DataIn;
    uint32_t DataTransferLength, TimeOutValue;
    void *DataBuffer;
    uint32_t SenseInfoOffset;
    uint8_t Cdb[16];
} SCSI_PASS_THROUGH_DIRECT;

static int fds[MAX_HANDLES];
static char letters[MAX_HANDLES];

static void image_path(char *path, size_t size, char letter, const char *ext)
{
    const char *dir = getenv("KERNEL32_STUB_DIR");
    snprintf(path, size, "%s/%c.%s", dir ? dir : ".", letter, ext);
}

int GetLogicalDriveStrings(uint32_t length, char *buffer)
{
    char path[4096];
    struct stat st;
    uint32_t used = 0;
    for (char letter = 'A'; letter <= 'Z'; letter++) {
        image_path(path, sizeof path, letter, "img");
        if (stat(path, &st) == 0 && used + 5 <= length) {
            memcpy(buffer + used, (char[]){letter, ':', '\\', 0}, 4);
            used += 4;
        }
    }
    if (used < length)
        buffer[used] = 0;
    return (int)used;
}

/* The device path ends with the drive, as in "\\.\E:". */
intptr_t CreateFile(const char *name, uint32_t access, uint32_t share, uint32_t security,
                    uint32_t disposition, uint32_t flags, int32_t template_file)
{
    char path[4096];
    size_t n = strlen(name);
    if (n < 2 || name[n - 1] != ':')
        return -1;
    image_path(path, sizeof path, name[n - 2], "img");
    for (int i = 0; i < MAX_HANDLES; i++) {
        if (fds[i] == 0) {
            int fd = open(path, O_RDWR);
            if (fd < 0)
                return -1;
            fds[i] = fd + 1;
            letters[i] = name[n - 2];
            return HANDLE_BASE + i;
        }
    }
    return -1;
}

static int handle_fd(intptr_t handle)
{
    intptr_t i = handle - HANDLE_BASE;
    return i >= 0 && i < MAX_HANDLES ? fds[i] - 1 : -1;
}

static int inquiry(intptr_t handle, SCSI_PASS_THROUGH_DIRECT *spt)
{
    uint8_t answer[96];
    char path[4096];
    memset(answer, ' ', sizeof answer);
    memset(answer, 0, 8);
    answer[1] = 0x80; /* removable */
    answer[2] = 5;
    answer[3] = 2;
    answer[4] = sizeof answer - 5;
    image_path(path, sizeof path, letters[handle - HANDLE_BASE], "id");
    FILE *id = fopen(path, "rb");
    if (id) {
        fread(answer + 8, 1, sizeof answer - 8, id);
        fclose(id);
    }
    uint32_t n = spt->Cdb[4];
    if (n > spt->DataTransferLength)
        n = spt->DataTransferLength;
    memcpy(spt->DataBuffer, answer, n > sizeof answer ? sizeof answer : n);
    return 1;
}

/* READ(10) and WRITE(10): the block address in bytes 2 to 5, the block count in 7 and 8. */
static int transfer(int fd, SCSI_PASS_THROUGH_DIRECT *spt, int write_data)
{
    const uint8_t *cdb = spt->Cdb;
    uint32_t block = (uint32_t)cdb[2] << 24 | cdb[3] << 16 | cdb[4] << 8 | cdb[5];
    uint32_t n = (cdb[7] << 8 | cdb[8]) * BLOCK_SIZE;
    off_t offset = (off_t)block * BLOCK_SIZE;
    struct stat st;
    if (n > spt->DataTransferLength)
        n = spt->DataTransferLength;
    if (fstat(fd, &st) != 0 || offset + n > st.st_size)
        return 0;
    ssize_t done = write_data ? pwrite(fd, spt->DataBuffer, n, offset) : pread(fd, spt->DataBuffer, n, offset);
    return done == (ssize_t)n;
}

int DeviceIoControl(intptr_t handle, uint32_t code, void *in, uint32_t in_size, void *out,
                    uint32_t out_size, uint32_t *bytes_returned, void *overlapped)
{
    int fd = handle_fd(handle);
    if (fd < 0)
        return 0;
    switch (code) {
    case 0x90018:  /* FSCTL_LOCK_VOLUME */
    case 0x90020:  /* FSCTL_DISMOUNT_VOLUME */
    case 0x9001C:  /* FSCTL_UNLOCK_VOLUME */
    case 0x2D4814: /* IOCTL_STORAGE_RELEASE */
        return 1;
    case 0x4D014: { /* IOCTL_SCSI_PASS_THROUGH_DIRECT */
        SCSI_PASS_THROUGH_DIRECT spt;
        if (in_size < sizeof spt || out_size < sizeof spt)
            return 0;
        memcpy(&spt, in, sizeof spt);
        int ok = spt.Cdb[0] == 0x12 ? inquiry(handle, &spt)
               : spt.Cdb[0] == 0x28 ? transfer(fd, &spt, 0)
               : spt.Cdb[0] == 0x2A ? transfer(fd, &spt, 1) : 0;
        if (!ok)
            return 0;
        spt.ScsiStatus = 0;
        memmove(out, in, in_size < out_size ? in_size : out_size);
        memcpy(out, &spt, sizeof spt);
        if (bytes_returned)
            *bytes_returned = sizeof spt;
        return 1;
    }
    }
    return 0;
}

int CloseHandle(intptr_t handle)
{
    int fd = handle_fd(handle);
    if (fd < 0)
        return 0;
    close(fd);
    fds[handle - HANDLE_BASE] = 0;
    return 1;
}
