/*
 * Prism event whose payload carries a loading message, a show flag and an optional callback for
 * cancelling an asynchronous operation.
 */
using System;
using Microsoft.Practices.Prism.Events;


namespace DALRIZO.DataStudio.Infrastructure.Evnts
{
    public class ShowLoadingAnimationEventArgs : EventArgs
    {
        public string LoadingMessage { get; set; }

        public bool ShowLoadingAnimation { get; set; }

        public Action CancelAsyncOperation { get; set; }
    }

    public class ShowLoadingAnimationEvent : CompositePresentationEvent<ShowLoadingAnimationEventArgs> {}
   
}
