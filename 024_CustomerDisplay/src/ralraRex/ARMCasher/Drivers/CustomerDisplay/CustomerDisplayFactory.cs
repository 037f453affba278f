/*
 * Picks and initialises the customer display from AppConfigurator.KKMSettings. Port 0 selects the
 * Line45Class driver, and a positive port opens that COM port directly. A disabled display or a
 * negative port keeps the do-nothing display. If a constructor or Init throws, the error is
 * reported and the do-nothing display is returned instead, so callers always receive an object.
 */
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasher.Drivers.CustomerDisplay
{
    public static class CustomerDisplayFactory
    {
        public static ICustomerDisplay GetDisplay()
        {
            var r = new EmptyCustomerDisplay() as ICustomerDisplay;
            ICustomerDisplay disp = r;

            try
            {
                if (AppConfigurator.KKMSettings.customerDisplayEnable && AppConfigurator.KKMSettings.customerDisplayPort == 0)
                    disp = new CustomerDisplayDriver();

                if (AppConfigurator.KKMSettings.customerDisplayEnable && AppConfigurator.KKMSettings.customerDisplayPort > 0)
                    disp = new DirectCustomerDisplay(AppConfigurator.KKMSettings.customerDisplayPort);

                disp.Init
                (
                    AppConfigurator.KKMSettings.customerDisplayPort,
                    AppConfigurator.KKMSettings.customerDisplayType,
                    AppConfigurator.KKMSettings.customerDisplayRate,
                    AppConfigurator.KKMSettings.customerDisplayParity
                );

            }
            catch (System.Exception e)
            {
                // r still holds the empty display, so the fallback does not depend on which step
                // failed.
                disp = r; 
                ExceptionManager.ShowException(e);
            }

            return disp;
        }
    }
}
