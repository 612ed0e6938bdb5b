/*
 * Internal interface that loads and updates state by integer slot and reports through a listener.
 */
namespace GooglePlayGames.Native
{
    internal interface AppStateClient
    {
        void LoadState(int slot, GooglePlayGames.BasicApi.OnStateLoadedListener listener);

        void UpdateState(int slot, byte[] data, GooglePlayGames.BasicApi.OnStateLoadedListener listener);
    }
}
