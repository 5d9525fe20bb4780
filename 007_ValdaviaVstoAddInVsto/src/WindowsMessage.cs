namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Commonly used Windows Messages
    /// </summary>
    enum WindowsMessage
    {
        WM_VSCROLL = 0x115,
        WM_HSCROLL = 0x114,      // Horizontal scroll
        WM_NCMBUTTONDOWN = 0xA7,   // Middle mouse button pressed in the non-client area
        WM_NCMBUTTONUP = 0xA8,      // Middle mouse button released in the non-client area
        /// <summary>
        /// SB_VERT and SB_HORZ are scroll-bar selectors, not message codes, so their values overlap
        /// ordinary numbers; compare them only against a scroll-bar argument.
        /// </summary>
        SB_VERT = 1, // Vertical scroll
        SB_HORZ = 0,       // Horizontal scroll
        /// <summary>
        /// SB_THUMBPOSITION and SB_THUMBTRACK are request codes carried inside a scroll message's
        /// parameter, not message ids.
        /// </summary>
        SB_THUMBPOSITION = 4, // User has dragged the scroll box (thumb) and released the mouse button
        SB_THUMBTRACK = 5      // User is dragging the scroll box (thumb)
    }
}
