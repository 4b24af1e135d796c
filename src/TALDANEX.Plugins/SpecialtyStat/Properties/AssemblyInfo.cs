// TALDANEX finds the plug-ins of an assembly through its AssemblyPluginLoadAttribute.
[assembly: TALDANEX.Plugin.SpecialtyStat.SpecialtyStatAttrLoader]
