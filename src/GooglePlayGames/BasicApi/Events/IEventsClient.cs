namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// Specifies the visibility of the event
    public enum EventVisibility
    {
        /// <summary>
        /// Values start at 1, so the default, 0, matches neither Hidden nor Revealed.
        /// </summary>
        Hidden = 0x1,
        Revealed = 0x2,
    }

    /// Event client.
    public interface IEventsClient
    {
        /// Fetches all events.
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// Fetches an event.
        void FetchEvent(DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// Increment the given event.
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
