// Stand-in for OpenMailer (native mail composer plug-in): logs that the mailer was opened.
using UnityEngine;

public static class OpenMailer {
	public static void openMailer() { Debug.Log("OpenMailer: open mailer"); }
}
