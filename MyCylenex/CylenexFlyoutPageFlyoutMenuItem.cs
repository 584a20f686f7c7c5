/*
 * Menu entry holding a shown title and the page type it names.
 */
using System;

namespace MyCylenex
{
    public class CylenexFlyoutPageFlyoutMenuItem
    {
        public string Title { get; set; }
        public Type TargetType { get; set; }
    }
}
