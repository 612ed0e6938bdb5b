// Stand-in for the UniSWF Flash UI plug-in: its namespaces that the scripts import but take nothing from.
namespace pumpkin.geom { }
namespace pumpkin.tween { }
namespace pumpkin.tag { }
namespace pumpkin.tools { }
namespace pumpkin.net { }
namespace pumpkin.swf.display { }
namespace pumpkin.display2DObjects { }
namespace LibUniSWF { }
namespace LibUniSWF.Structure { }
