using System.Collections.Generic;
using System.Text;


/// <summary>
/// Script core.
/// </summary>
public class ScriptCore
{
	/** Script操作タイプ */
	enum CMD_TYPE : int
	{
		CMD_NOP			= 0,			/** 空 */
		CMD_PUSH		= 1,			/** プッシュ */
		CMD_POP			= 2,			/** ポップ */
		CMD_POPN		= 3,			/** まとめてポップ */

		CMD_MOV			= 4,			/** メモリコピー */
		CMD_ADD			= 5,			/** 加算 */
		CMD_SUB			= 6,			/** 減算 */
		CMD_MUL			= 7,			/** 乗算 */
		CMD_DIV			= 8,			/** 除算 */
		CMD_MOD			= 9,			/** 剰余 */
		CMD_INV			= 10,			/** 反転 */
		CMD_NOT			= 11,			/** 否定 */

		CMD_GOTO		= 12,			/** 無条件ジャンプ */
		CMD_CALL		= 13,			/** サブルーチンコール */
		CMD_SYSTEMCALL	= 14,			/** システムコール */
		CMD_RETURN		= 15,			/** サブルーチンコールからのリターン */

		CMD_IF			= 16,			/** 条件ジャンプ */

		CMD_EQUAL		= 17,			/** ==比較 */
		CMD_NEQ			= 18,			/** != 比較 */
		CMD_BIG			= 19,			/** >  比較 */
		CMD_SMALL		= 20,			/** <  比較 */
		CMD_BIG_EQ		= 21,			/** >= 比較 */
		CMD_SMALL_EQ	= 22,			/** <= 比較 */
		CMD_END			= 23,			/** Script終了 */
		CMD_TER			= 24,			/** システム側での関数呼び出し終了待ち */
	};

	/** スクリプトソース */
	byte[] m_Src;						/** ソース */
	uint m_Fp;							/** プログラムカウンタなどのためのファイルポインタ */
	ScriptStack m_ValStack;				/** 値スタック */
	ScriptStack m_CallStack;			/** コールスタック */
	uint m_StartOffset;					/** ソースの先頭位置 */
	uint m_EndOffset;					/** ソースの終端位置 */
	uint m_StrOffset;					/** 文字列領域の先頭位置 */
	uint m_EntryOffset;					/** Scriptの開始位置 */
	ScriptValueType	m_Register;			/** 関数等の結果を取得するためのレジスタ */
	uint m_ProgramCnt;					/** プログラムカウンタ */
	int m_SystemCall;					/** システムコール */


	/// <summary>
	/// Initializes a new instance of the <see cref="ScriptCore"/> class.
	/// </summary>
	/// <param name="src">Source.</param>
	/// <param name="position">Position.</param>
	public ScriptCore(byte[] src, int position)
	{
		/** ヘッダを解析する */
		m_StartOffset = (uint)position;
		m_Fp = (uint)position;
		// The header is the three bytes "INC"; on mismatch the constructor returns early and every
		// field stays null or zero, so Next() would fail on the null source.
		string str = ScriptValueType.GetString(src, ref m_Fp, 3);

		if ("INC" != str) return;	// INCにならなければ、正しいScriptではない

		m_Src = src;
		m_ValStack = new ScriptStack();
		m_CallStack = new ScriptStack();
		m_Register = new ScriptValueType();
		// Skip the 4-byte magic field; the three offsets that follow are relative to the start
		// position and are made absolute here.
		m_Fp = m_StartOffset + 4;
		m_EntryOffset = ScriptValueType.GetUInt32(m_Src, ref m_Fp) + m_StartOffset;
		m_EndOffset = ScriptValueType.GetUInt32(m_Src, ref m_Fp) + m_StartOffset;
		m_StrOffset = ScriptValueType.GetUInt32(m_Src, ref m_Fp) + m_StartOffset;

		m_Register.Set(ScriptValueType.TYPE_INT, ScriptValueType.INST_REGISTER, 0, 0);
		m_ProgramCnt = m_EntryOffset;
		m_SystemCall = -1;

		return;
	}

	/// <summary>
	/// Next this instance.
	/// </summary>
	public int Next()
	{
		CMD_TYPE command;
		uint length;
		int exp1, exp2;
		uint value;
		uint size;
		bool jflg = false;

		ScriptValueType dmy1;
		ScriptValueType dmy2;

		// Reset so that systemCall reads -1 unless this run stopped on a system call.
		m_SystemCall = -1;

		/*********************/
		while (m_ProgramCnt < m_EndOffset)
		{
			m_Fp = m_ProgramCnt;

			jflg = false;

			// Each instruction starts with a 2-byte opcode and a 2-byte total length; the length
			// is what advances the program counter, so operands need not be read fully.
			command = (CMD_TYPE)(int)ScriptValueType.GetUInt16(m_Src, ref m_Fp);
			length = ScriptValueType.GetUInt16(m_Src, ref m_Fp);
			switch (command)
			{
			case CMD_TYPE.CMD_PUSH:				// プッシュ 値
				dmy1 = new ScriptValueType();
				value = ScriptValueType.GetUInt32(m_Src, ref m_Fp);
				dmy1.Set((int)value, ScriptValueType.INST_DIRECT, 0, 0);
				m_ValStack.Push(dmy1);
				break;

			case CMD_TYPE.CMD_POP:				// ポップ
				m_ValStack.Pop(0);
				break;

			case CMD_TYPE.CMD_POPN:			// まとめてポップ	スタック数
				value = ScriptValueType.GetUInt32(m_Src, ref m_Fp);
				m_ValStack.Pop((int)value);
				break;

			case CMD_TYPE.CMD_MOV:				// メモリコピー
				dmy1 = new ScriptValueType();
				dmy2 = new ScriptValueType();
				dmy1.Read(m_Src, ref m_Fp);
				dmy2.Read(m_Src, ref m_Fp);

				ScriptValueType exp1_temp = GetValue(dmy1);
				if (dmy2.Instance != ScriptValueType.INST_DIRECT)
				{
					ScriptValueType exp2_temp = GetValue(dmy2);
					// Only type and value are copied into the target; its own instance and ref are
					// kept so it stays the same stack slot or register.
					exp1_temp.Set(exp2_temp.Type, exp1_temp.Instance, exp1_temp.Ref, exp2_temp.No);
				}
				else
				{
					exp1_temp.Set(dmy2.Type, exp1_temp.Instance, exp1_temp.Ref, dmy2.No);
				}
				break;
#region THE 四則演算
			case CMD_TYPE.CMD_ADD:				// 加算
			case CMD_TYPE.CMD_SUB:				// 減算
			case CMD_TYPE.CMD_MUL:				// 乗算
			case CMD_TYPE.CMD_DIV:				// 除算
			case CMD_TYPE.CMD_MOD:				// 剰余
				dmy1 = new ScriptValueType();
				dmy2 = new ScriptValueType();
				dmy1.Read(m_Src, ref m_Fp);
				dmy2.Read(m_Src, ref m_Fp);

				exp1 = GetIntValue(dmy1);
				exp2 = GetIntValue(dmy2);
				m_Register.Type = ScriptValueType.TYPE_INT;
				switch (command)
				{
				case CMD_TYPE.CMD_ADD:
					m_Register.No = exp1 + exp2;
					break;
				case CMD_TYPE.CMD_SUB:
					m_Register.No = exp1 - exp2;
					break;
				case CMD_TYPE.CMD_MUL:
					m_Register.No = exp1 * exp2;
					break;
				case CMD_TYPE.CMD_DIV:
					// Integer division truncates toward zero; a zero divisor throws
					// DivideByZeroException and stops the interpreter.
					m_Register.No = exp1 / exp2;
					break;
				case CMD_TYPE.CMD_MOD:
					m_Register.No = exp1 % exp2;
					break;
				}
				break;
#endregion
			case CMD_TYPE.CMD_INV:		// 反転
				dmy1 = new ScriptValueType();
				dmy1.Read(m_Src, ref m_Fp);
				exp1 = GetIntValue(dmy1);
				m_Register.Type = ScriptValueType.TYPE_INT;
				m_Register.No = -exp1;
				break;

			case CMD_TYPE.CMD_NOT:		// 否定
				dmy1 = new ScriptValueType();
				dmy1.Read(m_Src, ref m_Fp);
				bool bExp1 = GetBoolValue(dmy1);
				m_Register.Type = ScriptValueType.TYPE_BOOL;
				if (bExp1 == false)
					m_Register.No = 1;
				else
					m_Register.No = 0;
				break;

			case CMD_TYPE.CMD_GOTO:		// 無条件ジャンプ
				value = ScriptValueType.GetUInt32(m_Src, ref m_Fp);
				// Jump targets are taken as absolute offsets into the source, not relative to the
				// start position.
				m_ProgramCnt = value;
				jflg = true;
				break;

			case CMD_TYPE.CMD_CALL:		// サブルーチンコール ジャンプアドレス
				value = ScriptValueType.GetUInt32(m_Src, ref m_Fp);
				// The return address is the instruction after this call, e.g. a call at 0x40 with
				// length 8 returns to 0x48.
				size = m_ProgramCnt + length;
				m_CallStack.Push(size);
				m_ProgramCnt = value;
				jflg = true;
				break;

			case CMD_TYPE.CMD_SYSTEMCALL: // システムコール
				value = ScriptValueType.GetUInt32(m_Src, ref m_Fp);
				m_SystemCall = (int)value;
				m_ProgramCnt += length;
				// Returns with the counter already advanced, so the host handles the call, sets
				// the register via SetIntReturn or SetBoolReturn, then calls Next() to continue.
				return m_SystemCall;

			case CMD_TYPE.CMD_RETURN:	// サブルーチンコールからのリターン
				// With an empty call stack TopCnt is -1 and indexing throws, so every RETURN must
				// follow a CALL.
				exp1 = m_CallStack.TopCnt;
				m_ProgramCnt = (uint)m_CallStack.Table[exp1];	// 次回は続きを実行
				m_CallStack.Pop(0);
				jflg = true;
				break;

			case CMD_TYPE.CMD_IF:		// 条件ジャンプ
				// The condition is whatever the last compare or arithmetic left in the register;
				// both branch targets are always read.
				bool bExp2 = GetBoolValue(m_Register);
				size = ScriptValueType.GetUInt32(m_Src, ref m_Fp);
				value = ScriptValueType.GetUInt32(m_Src, ref m_Fp);
				jflg = true;
				if (bExp2)
					m_ProgramCnt = size;
				else
					m_ProgramCnt = value;
				break;

			case CMD_TYPE.CMD_EQUAL:		// ==比較
			case CMD_TYPE.CMD_NEQ:		// != 比較
				dmy1 = new ScriptValueType();
				dmy2 = new ScriptValueType();
				dmy1.Read(m_Src, ref m_Fp);
				dmy2.Read(m_Src, ref m_Fp);
				m_Register.Type = ScriptValueType.TYPE_BOOL;
				bExp2 = IsEqual(dmy1, dmy2);
				if (command == CMD_TYPE.CMD_NEQ)
					bExp2 = !bExp2;

				if (bExp2)
					m_Register.No = 1;
				else
					m_Register.No = 0;
				break;

			case CMD_TYPE.CMD_BIG:		// >  比較
			case CMD_TYPE.CMD_SMALL:		// <  比較
			case CMD_TYPE.CMD_BIG_EQ:		// >= 比較
			case CMD_TYPE.CMD_SMALL_EQ:	// <= 比較
				dmy1 = new ScriptValueType();
				dmy2 = new ScriptValueType();
				dmy1.Read(m_Src, ref m_Fp);
				dmy2.Read(m_Src, ref m_Fp);
				exp1 = GetIntValue(dmy1);
				exp2 = GetIntValue(dmy2);
				m_Register.Type = ScriptValueType.TYPE_BOOL;
				bExp2 = false;
				switch (command)
				{
				case CMD_TYPE.CMD_BIG:
					bExp2 = exp1 > exp2;
					break;
				case CMD_TYPE.CMD_SMALL:
					bExp2 = exp1 < exp2;
					break;
				case CMD_TYPE.CMD_BIG_EQ:
					bExp2 = exp1 >= exp2;
					break;
				case CMD_TYPE.CMD_SMALL_EQ:
					bExp2 = exp1 <= exp2;
					break;
				}
				if (bExp2)
					m_Register.No = 1;
				else
					m_Register.No = 0;
				break;

			case CMD_TYPE.CMD_END:		// Script終了のためにこれ以降を実行しない
			case CMD_TYPE.CMD_TER:		// システム側での関数呼び出し終了待ち
				// Advance past END/TER first so a later Next() resumes after it instead of
				// stopping here again.
				m_ProgramCnt += length;
				return -1;
				
			default:
				break;
			}
			if (!jflg)
				m_ProgramCnt += length;
		}

		return -1;
	}

	/// <summary>
	/// Gets the system call.
	/// </summary>
	/// <value>The system call.</value>
	public int systemCall
	{
		get{ return m_SystemCall; }
	}

	/// <summary>
	/// Ises the equal.
	/// </summary>
	/// <returns><c>true</c>, if equal, <c>false</c> otherwise.</returns>
	/// <param name="exp1">Exp1.</param>
	/// <param name="exp2">Exp2.</param>
	public bool IsEqual(ScriptValueType exp1, ScriptValueType exp2)
	{
		bool ret = false;

		// Compares by the left operand's type only; any other type, including void, compares as
		// not equal.
		switch (exp1.Type)
		{
		case ScriptValueType.TYPE_INT:
			int intSrc = GetIntValue(exp1);
			int intDest = GetIntValue(exp2);
			ret = intSrc == intDest;
			break;

		case ScriptValueType.TYPE_BOOL:
			bool boolSrc = GetBoolValue(exp1);
			bool boolDest = GetBoolValue(exp2);
			ret = boolSrc == boolDest;
			break;
		case ScriptValueType.TYPE_STRING:
			string stringSrc = GetStringValue(exp1);
			string stringDest = GetStringValue(exp2);
			ret = stringSrc == stringDest;
			break;
		}
		return ret;
	}

	/// <summary>
	/// Gets the string value.
	/// </summary>
	/// <returns>The string value.</returns>
	/// <param name="src">Definitive argument.</param>
	public string GetStringValue(ScriptValueType src)
	{
		var dmy = GetValue(src);
		if (dmy != null)
		{
			uint fp = m_Fp;
			// The string table holds 4-byte entries per string index; each entry points to a
			// 16-bit length followed by the bytes.
			m_Fp = m_StrOffset + (uint)(4 * dmy.No);
			
			uint index = ScriptValueType.GetUInt32(m_Src, ref m_Fp) + m_StartOffset;
			m_Fp = index;
			
			int size = ScriptValueType.GetInt16(m_Src, ref m_Fp);
			string ret= ScriptValueType.GetString(m_Src, ref m_Fp, size);
			
			m_Fp = fp;		// 元の位置に戻す
			// The stored length includes one trailing terminator character, which is cut off here;
			// a zero length would make Substring throw.
			return ret.Substring(0, ret.Length - 1);
		}
		return null;
	}

	/// <summary>
	/// Gets the bool value.
	/// </summary>
	/// <returns><c>true</c>, if bool value was gotten, <c>false</c> otherwise.</returns>
	/// <param name="src">Definitive argument.</param>
	public bool GetBoolValue(ScriptValueType src)
	{
		var dmy = GetValue(src);
		return dmy != null && dmy.No != 0;
	}

	/// <summary>
	/// Gets the int value.
	/// </summary>
	/// <returns>The int value.</returns>
	/// <param name="src">Definitive argument.</param>
	public int GetIntValue(ScriptValueType src)
	{
		ScriptValueType dmy = GetValue(src);
		if (dmy != null)
			return dmy.No;
		return 0;
	}

	/// <summary>
	/// Gets the value.
	/// </summary>
	/// <returns>The value.</returns>
	/// <param name="nofs">Nofs.</param>
	ScriptValueType GetStackValue(int nofs)
	{
		// Offset 0 is the top of the stack, 1 the item below it; going past the bottom gives null,
		// which the Get*Value helpers turn into 0, false or null.
		int z = m_ValStack.TopCnt - nofs;
		if (0 <= z)
			return (ScriptValueType)m_ValStack.Table[z];
		else
			return null;
	}

	/// <summary>
	/// Gets the value.
	/// </summary>
	/// <returns>The value.</returns>
	/// <param name="src">Source.</param>
	ScriptValueType GetValue(ScriptValueType src)
	{
		switch (src.Instance)
		{
		case ScriptValueType.INST_VALUE:
			if (src.Ref == ScriptValueType.REF_RELATIVE)
				return GetStackValue(src.No);
			if (src.Ref == ScriptValueType.REF_ABSOLUTE)
				return (ScriptValueType)m_ValStack.Table[src.No];
			break;

		case ScriptValueType.INST_REGISTER:
			return m_Register;

		case ScriptValueType.INST_DIRECT:
			return src;

		default:
			break;
		}
		return null;
	}

	/// <summary>
	/// Gets the int argument.
	/// </summary>
	/// <returns>The int argument.</returns>
	/// <param name="idx">Index.</param>
	public int GetIntArg(int idx)
	{
		return GetIntValue(GetStackValue(idx));
	}

	/// <summary>
	/// Gets the bool argument.
	/// </summary>
	/// <returns><c>true</c>, if bool argument was gotten, <c>false</c> otherwise.</returns>
	/// <param name="idx">Index.</param>
	public bool GetBoolArg(int idx)
	{
		return GetBoolValue(GetStackValue(idx));
	}

	/// <summary>
	/// Gets the string argument.
	/// </summary>
	/// <returns>The string argument.</returns>
	/// <param name="idx">Index.</param>
	public string GetStringArg(int idx)
	{
		return GetStringValue(GetStackValue(idx));
	}

	/// <summary>
	/// Sets the int return.
	/// </summary>
	/// <param name="ret">Ret.</param>
	public void SetIntReturn(int ret)
	{
		m_Register.Set(ScriptValueType.TYPE_INT, ScriptValueType.INST_REGISTER, 0, ret);
	}

	/// <summary>
	/// Sets the bool return.
	/// </summary>
	/// <param name="ret">Ret.</param>
	public void SetBoolReturn(bool ret)
	{
		int temp;
		temp = ret ? 1 : 0;
		m_Register.Set(ScriptValueType.TYPE_BOOL, ScriptValueType.INST_REGISTER, 0, temp);			
	}
}

/// <summary>
/// Script stack.
/// </summary>
public class ScriptStack
{
	/// <summary>
	/// スタック本体
	/// </summary>
	List<object> m_Table;
	/// <summary>
	/// スタックの数
	/// </summary>
	int m_StackCnt;

	/// <summary>
	/// Initializes a new instance of the <see cref="ScriptStack"/> class.
	/// </summary>
	public ScriptStack()
	{
		m_Table = new List<object>();
		m_StackCnt = 0;
	}

	/// <summary>
	/// Whether this instance is empty.
	/// </summary>
	/// <returns><c>true</c> if this instance is empty; otherwise, <c>false</c>.</returns>
	public bool IsEmpty()
	{
		if (m_StackCnt == 0) return true;
		return false;
	}


	/// <summary>
	/// 追加
	/// Push the specified data.
	/// </summary>
	/// <param name="data">Data.</param>
	public void Push(object data)
	{
		m_Table.Add(data);
		m_StackCnt++;
	}

	/// <summary>
	/// 削除
	/// Pop the specified no.
	/// </summary>
	/// <param name="no">No.</param>
	public void Pop(int no = 0)
	{
		int num;
		// Pop(0) and Pop(1) both remove one item, and popping an empty stack does nothing.
		num = 1 < no ? no : 1;

		for (int i = 0; i < num && 0 < m_StackCnt; i++)
		{
			m_StackCnt--;
			m_Table.RemoveAt(m_StackCnt);
		}
	}

	/// <summary>
	/// get the table.
	/// </summary>
	/// <value>The table.</value>
	public List<object> Table
	{
		get{ return m_Table; }
	}

	/// <summary>
	/// 取得用 get the top cnt.
	/// </summary>
	/// <value>The top cnt.</value>
	public int TopCnt
	{
		get{ return m_StackCnt - 1; }
	}
}

/// <summary>
/// Script value type.
/// </summary>
public class ScriptValueType
{
	/// <summary>
	/// 値の型を表現するための定数
	/// ScriptValueType.Type
	/// </summary>
	public const int TYPE_VOID = 1;
	public const int TYPE_INT = 2;
	public const int TYPE_BOOL = 3;
	public const int TYPE_STRING = 4;

	/// <summary>
	/// どのような保存方法かを表現する定数
	/// ScriptValueType.Instance
	/// </summary>
	public const int INST_UNKNOWN = 0;
	public const int INST_DIRECT = 1;
	public const int INST_VALUE = 2;
	public const int INST_REGISTER = 3;

	/// <summary>
	/// 該当の位置を特定するのに、どうやるか
	/// ScriptValueType.Ref
	/// </summary>
	public const int REF_INSTANCE = 0;
	public const int REF_RELATIVE = 1;
	public const int REF_ABSOLUTE = 2;

	/// <summary>
	/// 変数等のオブジェクトの型
	/// </summary>
	int m_Type;
	/// <summary>
	/// 変数等のオブジェクトのフォーマットの種類（配列形式等）
	/// </summary>
	int m_Instance;
	/// <summary>
	/// 変数を参照する際の基準方法
	/// </summary>
	int m_Ref;
	/// <summary>
	/// 値
	/// </summary>
	int m_No;

	/// <summary>
	/// Initializes a new instance of the <see cref="ScriptValueType"/> class.
	/// </summary>
	public ScriptValueType()
	{
		m_Type = TYPE_VOID;
		m_Instance = INST_UNKNOWN;
		m_Ref = REF_INSTANCE;
		m_No = 0;
	}

	/// <summary>
	/// 読み込み
	/// </summary>
	/// <param name="src">Source.</param>
	/// <param name="fp">Fp.</param>
	public void Read(byte[] src, ref uint fp)
	{
		// Operand layout is 8 bytes: type byte, instance byte, 16-bit ref, 32-bit value.
		m_Type = GetByte(src, ref fp);
		m_Instance = GetByte(src, ref fp);
		m_Ref = GetInt16(src, ref fp);
		m_No = GetInt32(src, ref fp);
	}

	/// <summary>
	/// Set the specified ntype, ninst, nref and nno.
	/// </summary>
	/// <param name="ntype">Ntype.</param>
	/// <param name="ninst">Ninst.</param>
	/// <param name="nref">Nref.</param>
	/// <param name="nno">No.</param>
	public void Set(int ntype, int ninst, int nref, int nno)
	{
		m_Type = ntype;
		m_Instance = ninst;
		m_Ref = nref;
		m_No = nno;
	}

	/// <summary>
	/// Copies from.
	/// </summary>
	/// <param name="src">Source.</param>
	public void CopyFrom(ScriptValueType src)
	{
		Set(src.Type, src.Instance, src.Ref, src.No);
	}

	/// <summary>
	/// Copies to.
	/// </summary>
	/// <param name="dest">Destination.</param>
	public void CopyTo(ScriptValueType dest)
	{
		dest.Set(m_Type, m_Instance, m_Ref, m_No);
	}

	/// <summary>
	/// 単体の値の取り出し方法
	/// Get or set the type.
	/// </summary>
	/// <value>The type.</value>
	public int Type
	{
		get{ return m_Type; }
		set{ m_Type = value; }
	}

	/// <summary>
	/// 単体の値の取り出し方法
	/// Get or set the instance.
	/// </summary>
	/// <value>The instance.</value>
	public int Instance
	{
		get{ return m_Instance; }
		set{ m_Instance = value; }
	}

	/// <summary>
	/// 単体の値の取り出し方法
	/// Get or set the reference.
	/// </summary>
	/// <value>The reference.</value>
	public int Ref
	{
		get{ return m_Ref; }
		set{ m_Ref = value; }
	}

	/// <summary>
	/// 単体の値の取り出し方法
	/// Get or set the no.
	/// </summary>
	/// <value>The no.</value>
	public int No
	{
		get{ return m_No; }
		set{ m_No = value; }
	}

	/// <summary>
	/// 一部のコピー
	/// </summary>
	/// <returns>The subarray.</returns>
	/// <param name="src">Sourcearg .</param>
	/// <param name="startIndex">Start index.</param>
	/// <param name="count">Count.</param>
	private static byte[] GetSubArray(byte[] src, uint startIndex, int count)
	{
		byte[] ret = new byte[count];
		System.Array.Copy(src, (int)startIndex, ret, 0, count);
		return ret;
	}

	/// <summary>
	/// 固まりの読み込み
	/// Gets the byte.
	/// </summary>
	/// <returns>The byte.</returns>
	/// <param name="b">Source.</param>
	/// <param name="fp">Fp.</param>
	public static byte GetByte(byte[] b, ref uint fp)
	{
		byte[] dmy = GetSubArray(b, fp, 1);
		fp += 1;

		return dmy[0];
	}

	/// <summary>
	/// 固まりの読み込み
	/// Gets the int16.
	/// </summary>
	/// <returns>The int16.</returns>
	/// <param name="b">Source.</param>
	/// <param name="fp">Fp.</param>
	public static int GetInt16(byte[] b, ref uint fp)
	{
		byte[] dmy = GetSubArray(b, fp, 2);
		fp += 2;

		// BitConverter uses the machine byte order, so the script data must match it, in practice
		// little-endian.
		return System.BitConverter.ToInt16(dmy, 0);
	}

	/// <summary>
	/// 固まりの読み込み
	/// Gets the int32.
	/// </summary>
	/// <returns>The int32.</returns>
	/// <param name="b">Source.</param>
	/// <param name="fp">Fp.</param>
	public static int GetInt32(byte[] b, ref uint fp)
	{
		byte[] dmy = GetSubArray(b, fp, 4);
		fp += 4;

		return System.BitConverter.ToInt32(dmy, 0);
	}

	/// <summary>
	/// 固まりの読み込み
	/// Gets the U int16.
	/// </summary>
	/// <returns>The U int16.</returns>
	/// <param name="b">Source.</param>
	/// <param name="fp">Fp.</param>
	public static uint GetUInt16(byte[] b, ref uint fp)
	{
		byte[] dmy = GetSubArray(b, fp, 2);
		fp += 2;

		return System.BitConverter.ToUInt16(dmy, 0);
	}


	/// <summary>
	/// 固まりの読み込み
	/// Gets the U int32.
	/// </summary>
	/// <returns>The U int32.</returns>
	/// <param name="b">Source.</param>
	/// <param name="fp">Fp.</param>
	public static uint GetUInt32(byte[] b, ref uint fp)
	{
		byte[] dmy = GetSubArray(b, fp, 4);
		fp += 4;

		return System.BitConverter.ToUInt32(dmy, 0);
	}

	/// <summary>
	/// 固まりの読み込み
	/// Gets the string.
	/// </summary>
	/// <returns>The string.</returns>
	/// <param name="b">Source.</param>
	/// <param name="fp">Fp.</param>
	/// <param name="size">Size.</param>
	public static string GetString(byte[] b, ref uint fp, int size)
	{
		byte[] dmy = GetSubArray(b, fp, size);
		fp += (uint)size;

		return System.Text.Encoding.UTF8.GetString(dmy);
	}

};
