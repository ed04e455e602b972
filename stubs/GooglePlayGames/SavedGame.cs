// Stand-in for the Google Play Games plugin for Unity (GooglePlayGames.BasicApi.SavedGame): the saved games in the
// player's Play Games account. While nobody is signed in (a phone without an account, unless a test's own call has
// set PlayGamesPlatform.SignedInForTests) every call answers AuthenticationError; a signed-in player's saves keep
// their bytes until the next boot. Each call is printed; answers come in the next frame. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using Device;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, AuthenticationError = -3 }
    public enum SelectUIStatus { SavedGameSelected = 1, UserClosedUI = 2, AuthenticationError = -3 }
    public enum DataSource { ReadCacheOrNetwork }
    public enum ConflictResolutionStrategy { UseLongestPlaytime }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        byte[] coverImage;

        public byte[] UpdatedPngCoverImage { get { return coverImage; } }

        public struct Builder
        {
            byte[] coverImage;

            public Builder WithUpdatedPngCoverImage(byte[] newPngCoverImage)
            {
                coverImage = newPngCoverImage;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate { coverImage = coverImage };
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);
    }

    /// <summary>The saves of the signed-in player, by file name.</summary>
    internal sealed class SavedGameClient : ISavedGameClient
    {
        sealed class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
        }

        static readonly Dictionary<string, byte[]> saves = new Dictionary<string, byte[]>();

        static bool SignedIn(string call)
        {
            Console.WriteLine("[PlayGames] SavedGame." + call + (PlayGamesPlatform.SignedInForTests ? "" : ": nobody signed in"));
            return PlayGamesPlatform.SignedInForTests;
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            bool signedIn = SignedIn("OpenWithAutomaticConflictResolution(\"" + filename + "\")");
            Frames.Next(() => callback(signedIn ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, signedIn ? new Metadata { Filename = filename } : null));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            bool signedIn = SignedIn("ReadBinaryData(\"" + metadata.Filename + "\")");
            byte[] data;
            saves.TryGetValue(metadata.Filename, out data);
            Frames.Next(() => completedCallback(signedIn ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, signedIn ? data ?? new byte[0] : null));
        }

        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            if (!SignedIn("ShowSelectSavedGameUI(\"" + uiTitle + "\")"))
            {
                Frames.Next(() => callback(SelectUIStatus.AuthenticationError, null));
                return;
            }
            string[] buttons = saves.Keys.Take((int)maxDisplayedSavedGames).Concat(new[] { "Cancel" }).ToArray();
            NativeDialog.Show(uiTitle, "Pick a saved game", buttons, 0, (pressed, typed) =>
                Frames.Next(() => callback(pressed == "Cancel" ? SelectUIStatus.UserClosedUI : SelectUIStatus.SavedGameSelected, pressed == "Cancel" ? null : new Metadata { Filename = pressed })));
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            bool signedIn = SignedIn("CommitUpdate(\"" + metadata.Filename + "\", " + updatedBinaryData.Length + " bytes"
                + (updateForMetadata.UpdatedPngCoverImage == null ? "" : ", cover image " + updateForMetadata.UpdatedPngCoverImage.Length + " bytes") + ")");
            if (signedIn)
                saves[metadata.Filename] = updatedBinaryData;
            Frames.Next(() => callback(signedIn ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, metadata));
        }

        public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
        {
            bool signedIn = SignedIn("FetchAllSavedGames()");
            List<ISavedGameMetadata> games = saves.Keys.Select(name => (ISavedGameMetadata)new Metadata { Filename = name }).ToList();
            Frames.Next(() => callback(signedIn ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, signedIn ? games : new List<ISavedGameMetadata>()));
        }
    }
}
