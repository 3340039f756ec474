/*
 * Builds menu item view models from an output's menu description. Each item's command first runs a
 * preparation step for that plugin, then the button callback and the output command in an order
 * set by the button's timing. Entries that are not buttons become null placeholders, so positions
 * match the source menu. The output controller is resolved from the dependency container on every
 * build.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Outputs
{
    public class OutputMenuFactory
    {
        private readonly OutputViewModel _outputVm;
        private readonly ICommand _outputCommand;

        public OutputMenuFactory(OutputViewModel outputVm, ICommand outputCommand)
        {
            _outputVm = outputVm;
            _outputCommand = outputCommand;
        }

        public IEnumerable<MenuItemVm> GetOutputMenuViewModels()
        {
             // With no menu, an empty list is returned, never null.
             var menuItemVms = new List<MenuItemVm>();
             var menuItems = _outputVm.Menu;
             if (menuItems == null)
                 return menuItemVms;

             var preMenuAction = GetPreMenuAction();
            foreach (var item in menuItems)
            {
                var button = item as ButtonOutputMenuItem;
                if (button == null)
                    menuItemVms.Add(null);
                else
                {
                    // Each command receives the output view model as its parameter, and the
                    // actions below pass it on to the output command.
                    var menuItemVm = new MenuItemVm
                    {
                        Text = button.Text,
                        CommandParameter = _outputVm
                    };
                    Action<OutputViewModel> outputAction = null;
                    switch (button.OutputTiming)
                    {
                        case MenuItemOutputTiming.BeforeExport:
                            // Runs only the callback; the output command is not executed for this
                            // timing.
                            outputAction = _ => button.Callback?.Invoke();
                            break;
                        case MenuItemOutputTiming.AfterExport:
                            // Executes the output command first, then the callback.
                            outputAction = outputVm =>
                            {
                                _outputCommand.Execute(outputVm);
                                button.Callback?.Invoke();
                            };
                            break;
                        case MenuItemOutputTiming.Synchronous:
                            // Runs the callback first, then executes the output command.
                            outputAction = outputVm =>
                            {
                                button.Callback?.Invoke();
                                _outputCommand.Execute(outputVm);
                            };
                            break;
                    }
                    // Delegate combination runs preMenuAction before outputAction; an unmatched
                    // timing leaves outputAction null, and combining with null yields the
                    // preparation step alone.
                    menuItemVm.Command = new RelayCommand<OutputViewModel>(preMenuAction + outputAction);
                    menuItemVms.Add(menuItemVm);
                }
            }

            return menuItemVms;
        }

        private Action<OutputViewModel> GetPreMenuAction()
        {
            var outputController = DependencyContainer.Resolve<IOutputController>();
            
            switch (_outputVm.PluginId)
            {
                case OutputManager.ScreencastOutputPluginId:
                    return _ => outputController.PrepareScreencast();
                case OutputManager.RelayOutputPluginId:
                    return _ => outputController.PrepareRelay();
            }

            // Other plugins get a no-op, so the combined delegate always has a non-null first
            // part.
            return _ => { };
        }
    }
}
