/*
 * Builds a WCF binding from the executable's own configuration file. Resolve reads the
 * system.serviceModel bindings, keeps only collections whose binding type is exactly TBinding, and
 * applies the first configured entry with the requested name to a new binding. Null comes back
 * when the section group is missing or no entry matches.
 */
using System.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager.Common {
  class BasicConfigurationUtils {

    public static TBinding Resolve<TBinding>(string name) 
        where TBinding : Binding, new() {
      Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
      ServiceModelSectionGroup serviceModelGroup = ServiceModelSectionGroup.GetSectionGroup(config);
      if (serviceModelGroup == null)
        return null;

      BindingsSection bindingsSection = serviceModelGroup.Bindings;
      foreach (var bindingCollection in bindingsSection.BindingCollections) {
        // The match is on the exact type, so a collection for a subclass of TBinding is skipped.
        if (bindingCollection.BindingType != typeof(TBinding))
          continue;
        if (bindingCollection.ConfiguredBindings.Count == 0)
          continue;

        foreach (var configuredBinding in bindingCollection.ConfiguredBindings) {
          if (configuredBinding.Name != name)
            continue;

          TBinding binding = new TBinding();
          binding.Name = name;
          configuredBinding.ApplyConfiguration(binding);
          return binding;
        }
      }

      return null;
    }

  }
}
