/*
 * Display ad sizes from zero, each tagged with a width-by-height description string.
 */
using System.ComponentModel.Design;
using System.ComponentModel;


public enum TapjoyDisplayAdSize:int
{
    [DescriptionAttribute("320x50")]
    SIZE_320X50 = 0,
    
    [DescriptionAttribute("640x100")]
    SIZE_640X100,
    
    [DescriptionAttribute("768x90")]
    SIZE_768X90
}
