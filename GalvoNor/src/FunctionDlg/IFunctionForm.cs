/*
 * Callbacks a function form implements for language-file changes, online-mode switches, and the
 * continuing-communication flag being set or cleared.
 */
using EUControl;

namespace GalvoNor.FunctionDlg
{
    interface IFunctionForm
    {
        void LanguageChanged(string filePath);

        void OnlineModeChanged(bool bOnline);

        void ContinuingCommunicationFlagIsSet();

        void ContinuingCommunicationFlagIsCleared();
    }

}
