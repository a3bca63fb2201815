using System;
using System.Windows;

namespace ShewhartControlChart.ViewModels
{
    /// <summary>
    /// Сервис для работы с потоком диспетчера
    /// </summary>
    public static class DispatchService
    {
        /// <summary>
        /// Invokes an action on dispatcher context
        /// </summary>
        /// <param name="action"></param>
        public static void Invoke(Action action)
        {
            System.Windows.Threading.Dispatcher dispatchObject = Application.Current.Dispatcher;
            // With no dispatcher, or when already on its thread, the action runs inline, avoiding
            // a blocking self-invoke.
            if (dispatchObject == null || dispatchObject.CheckAccess())
            {
                action();
            }
            else
            {
                // Invoke blocks until the action has run on the UI thread.
                dispatchObject.Invoke(action);
            }
        }
    }
}
