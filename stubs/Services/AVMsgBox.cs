// Stand-in for the native message box: one dialog at a time, open until the host answers it.
using System;
using UnityEngine;

public enum AVMsgBoxType { OK, YES_NO }
public enum AVMsgBoxResponse { YES, NO, OK }

public static class AVMsgBox
{
	public static string Title;
	public static string Message;
	static bool m_Showing;
	static Action<AVMsgBoxResponse> m_Callback;

	public static bool IsShowingDialog() { return m_Showing; }

	public static void Show(string title, string message)
	{
		Show(title, message, AVMsgBoxType.OK, null);
	}

	public static void Show(string title, string message, AVMsgBoxType type, Action<AVMsgBoxResponse> callback)
	{
		if (m_Showing)
			return;
		m_Showing = true;
		Title = title;
		Message = message;
		m_Callback = callback;
		StandIn.Record("AVMsgBox: " + title + " - " + message.Replace("\n", " ") + " [" + type + "]");
	}

	public static void Answer(AVMsgBoxResponse response)
	{
		if (!m_Showing)
			return;
		Action<AVMsgBoxResponse> callback = m_Callback;
		Close();
		StandIn.Record("AVMsgBox: answered " + response);
		if (callback != null)
			callback(response);
	}

	internal static void Close()
	{
		m_Showing = false;
		m_Callback = null;
	}
}
