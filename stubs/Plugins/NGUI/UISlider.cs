// Stand-in for the NGUI UI plug-in (UISlider): the plug-in can't be had here; a progress bar the user may drag (no screen mapping here: value is set by code or tests).
public class UISlider : UIProgressBar { }
