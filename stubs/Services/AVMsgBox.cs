// Stand-in for the native message box: keeps the open box until the host answers it.
using System;

public enum AVMsgBoxType
{
	OK,
	YES_NO
}

public enum AVMsgBoxResponse
{
	OK,
	YES,
	NO
}

public static class AVMsgBox
{
	private static Action<AVMsgBoxResponse> onResponse;

	public static bool IsOpen { get; private set; }
	public static string Title { get; private set; }
	public static string Message { get; private set; }

	/// <summary>
	/// Opens the box; a box still open is replaced without an answer.
	/// </summary>
	public static void Show(string title, string message, AVMsgBoxType type, Action<AVMsgBoxResponse> onResponse = null)
	{
		IsOpen = true;
		Title = title;
		Message = message;
		AVMsgBox.onResponse = onResponse;
		Console.WriteLine("[msgbox] " + title + ": " + message + (type == AVMsgBoxType.YES_NO ? " (yes/no)" : " (ok)"));
	}

	/// <summary>
	/// Host side: answers the open box, closes it and calls its callback. Nothing happens when no
	/// box is open.
	/// </summary>
	public static void Answer(AVMsgBoxResponse response)
	{
		if (!IsOpen)
		{
			return;
		}
		Action<AVMsgBoxResponse> callback = onResponse;
		Close();
		Console.WriteLine("[msgbox] answered " + response);
		if (callback != null)
		{
			callback(response);
		}
	}

	/// <summary>
	/// Closes the box without an answer.
	/// </summary>
	public static void Close()
	{
		IsOpen = false;
		Title = null;
		Message = null;
		onResponse = null;
	}
}
