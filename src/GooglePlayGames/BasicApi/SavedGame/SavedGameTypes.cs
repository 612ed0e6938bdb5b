/*
 * Saved-game types: a conflict callback, resolution and data-source choices, a resolver and a
 * metadata interface, and status codes for requests and for the selection UI.
 */
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Receives both conflicting versions, each as metadata plus its raw bytes, together with a
    /// resolver for choosing between them.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged,
    }

    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly,
    }

    public interface IConflictResolver
    {
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }

        string Filename { get; }

        string Description { get; }

        string CoverImageURL { get; }

        TimeSpan TotalTimePlayed { get; }

        DateTime LastModifiedTimestamp { get; }
    }

    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// Success is the only positive code; every error is negative.
        /// </summary>
        Success = 1,
        TimeoutError = -1,
        InternalError = -2,
        AuthenticationError = -3,
        BadInputError = -4,
    }

    public enum SelectUIStatus
    {
        /// <summary>
        /// The two positive codes cover a selection and a user close. The error values differ from
        /// SavedGameRequestStatus: TimeoutError is -2 here but -1 there.
        /// </summary>
        SavedGameSelected = 1,
        UserClosedUI = 2,
        InternalError = -1,
        TimeoutError = -2,
        AuthenticationError = -3,
        BadInputError = -4,
    }
}
