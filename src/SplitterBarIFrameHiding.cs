namespace AlriDor.WebControlsAlone
{
    /// <summary>
    /// This controls how frames under the splitter are hidden while the bar is dragged between the
    /// mouse-down and mouse-up events. The trade-offs are browser support and whether content stays
    /// visible during the drag.
    /// </summary>
    public enum SplitterBarIFrameHiding
    {
        /// <summary>
        /// Do not hide IFrame.  IFrame content remains visible when splitter bar is being dragged.  Plesent Cotent is not supported.
        /// </summary>
        DoNotHide,
        /// <summary>
        /// Hide IFrame contents using Visibility CSS style between OnMouseDown and OnMouseUp events of the splitterbar.  For IE only.  Plesent Cotent is not supported.
        /// </summary>
        UseVisibility,
        /// <summary>
        /// Hide IFrame contents using display CSS style between OnMouseDown and OnMouseUp events of the splitterbar.  For IE and Netscape.  Plesent Cotent is supported.
        /// </summary>
        UseDisplay
    }
}
