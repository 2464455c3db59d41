/*
 * Implements MVVM Light's dialog interface with Xamarin.Forms alerts on the current main page.
 * Every variant ends in DisplayAlert, and callbacks run only after the alert closes.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Views;
using Xamarin.Forms;

namespace Ixdatec.Viva.Services
{
    /// <summary>
    /// Shows MVVM Light dialogs as alerts on the app's main page.
    /// </summary>
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Read on each call, so alerts appear on whichever page is main at that moment.
        /// </summary>
        private static Page MainPage => Application.Current.MainPage;

        public async Task ShowError(string message, string title, string buttonText, Action afterHideCallback)
        {
            await MainPage.DisplayAlert(title, message, buttonText);
            afterHideCallback?.Invoke();
        }

        public Task ShowError(Exception error, string title, string buttonText, Action afterHideCallback)
        {
            // Shows only the exception's message.
            return ShowError(error.Message, title, buttonText, afterHideCallback);
        }

        public Task ShowMessage(string message, string title)
        {
            return MainPage.DisplayAlert(title, message, "OK");
        }

        public Task ShowMessage(string message, string title, string buttonText, Action afterHideCallback)
        {
            // Same as an error alert; the title and button text pass through unchanged.
            return ShowError(message, title, buttonText, afterHideCallback);
        }

        public async Task<bool> ShowMessage(string message, string title, string buttonConfirmText, string buttonCancelText, Action<bool> afterHideCallback)
        {
            // True when the confirm button was pressed; the callback receives the same value.
            var result = await MainPage.DisplayAlert(title, message, buttonConfirmText, buttonCancelText);
            afterHideCallback?.Invoke(result);
            return result;
        }

        public Task ShowMessageBox(string message, string title)
        {
            return ShowMessage(message, title);
        }
    }
}
