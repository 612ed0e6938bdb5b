/*
 * Passes the comment-input modal's result back to its opener: Args returns this instance, and
 * Return reads the data from the linked ModalCommentInput through GetReturnValue.
 */
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// コメント入力モーダル用のUIModal用の受け渡しパターン
/// </summary>
public class UIModalPassingDataForCommentInput : UIModalPassingData<ModalCommentInput.CommentInpuData>
{
    public ModalCommentInput m_CommentInput;

	/// <summary>
	/// UIModalPassingDataは開く前に、引数で定義したクラスをUIModalに渡すことが出来る
	/// </summary>
	/// <returns></returns>
	public UIModalPassingDataForCommentInput Args()
	{
		return this;
	}

	public override ModalCommentInput.CommentInpuData Return()
	{
        return m_CommentInput.GetReturnValue();
	}
}
