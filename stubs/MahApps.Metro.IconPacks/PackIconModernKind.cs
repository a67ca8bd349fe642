// Stand-in for MahApps.Metro.IconPacks, which no registry here serves: only the icon kinds the
// connection status view model shows. The window shows the kind by name.
namespace MahApps.Metro.IconPacks
{
    public enum PackIconModernKind
    {
        Usb,
        UsbSelected,
    }
}
