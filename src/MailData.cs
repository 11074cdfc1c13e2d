/*
 * Process-wide single instance holding the mail list, reached only through getInstance.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailData{

	public List<Mail> mails = new List<Mail> ();

	private MailData(){}

	private static MailData mailData = new MailData();

	public static MailData getInstance(){
		return mailData;
	}

}
