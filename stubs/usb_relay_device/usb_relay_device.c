/* Stand-in for usb_relay_device.dll, the native driver of the USB relay board: these machines have
   neither the board nor its driver. The attached boards are read by usb_relay_init from the
   environment variable USB_RELAY_DEVICES, such as "QAAMZ:2,HW8RL:8" (serial:channel count), and
   each switch is written as a line on stderr instead of driving a relay. Only the entry points that
   RelayDeviceApi calls are here. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_BOARDS 16

static struct board
{
    char serial[32];
    int channels;
    int open;
} boards[MAX_BOARDS];
static int board_count;

int usb_relay_init(void)
{
    const char *list = getenv("USB_RELAY_DEVICES");
    int used;

    board_count = 0;
    while (list && board_count < MAX_BOARDS
           && sscanf(list, " %31[^:,]:%d%n", boards[board_count].serial, &boards[board_count].channels, &used) == 2)
    {
        boards[board_count++].open = 0;
        list += used;
        if (*list == ',')
            list++;
    }
    return 0;
}

/* The handle of a board is its place in the list, counted from 1; 0 answers a serial not attached. */
int usb_relay_device_open_with_serial_number(const char *serial, int length)
{
    for (int i = 0; i < board_count; i++)
        if (strncmp(boards[i].serial, serial, length) == 0)
        {
            boards[i].open = 1;
            return i + 1;
        }
    return 0;
}

void usb_relay_device_close(int handle)
{
    if (handle >= 1 && handle <= board_count)
        boards[handle - 1].open = 0;
}

/* Switches one channel, or all of them: 0 when done, 1 for a handle that is not open, 2 for a
   channel outside the board. */
static int switch_channels(int handle, int all, int index, const char *state)
{
    if (handle < 1 || handle > board_count || !boards[handle - 1].open)
        return 1;
    struct board *board = &boards[handle - 1];
    if (all)
        fprintf(stderr, "%s all channels %s\n", board->serial, state);
    else if (index < 1 || index > board->channels)
        return 2;
    else
        fprintf(stderr, "%s channel %d %s\n", board->serial, index, state);
    return 0;
}

int usb_relay_device_open_one_relay_channel(int handle, int index)
{
    return switch_channels(handle, 0, index, "on");
}

int usb_relay_device_close_one_relay_channel(int handle, int index)
{
    return switch_channels(handle, 0, index, "off");
}

int usb_relay_device_open_all_relay_channel(int handle)
{
    return switch_channels(handle, 1, 0, "on");
}

int usb_relay_device_close_all_relay_channel(int handle)
{
    return switch_channels(handle, 1, 0, "off");
}
