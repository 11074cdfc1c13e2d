/*
 * Plain data object for one mail entry, filled either through the full constructor or through the
 * empty one plus setters; each property just reads or writes its backing field with no checks.
 */
using UnityEngine;
using System;

public class Mail
{
    private long id;
    private string title;
    private string context;
    /// <summary>
    /// MailIcon shows a different read icon while Pid is above 0, and its getFileUpdate sets Pid
    /// back to 0.
    /// </summary>
    private int pid;
    private int pnum;
    /// <summary>
    /// MailIcon treats State 0 as unread: it draws the unread icon with yellow text and, when the
    /// row is selected, asks the server to mark the mail read, then sets State to 1.
    /// </summary>
    private int state;
    /// <summary>
    /// MailIcon shows the time left until EndTime, measured from Player's Dt.
    /// </summary>
    private DateTime endTime;
    private string sendName;

    public Mail(long id, string title, string context, int pid, int pnum, int state, DateTime endTime, string sendName)
    {
        this.id = id;
        this.title = title;
        this.context = context;
        this.pid = pid;
        this.pnum = pnum;
        this.state = state;
        this.endTime = endTime;
        this.sendName = sendName;
    }

    public Mail()
    {

    }

    public long Id
    {
        get
        {
            return this.id;
        }
        set
        {
            id = value;
        }
    }

    public string Title
    {
        get
        {
            return this.title;
        }
        set
        {
            title = value;
        }
    }

    public string Context
    {
        get
        {
            return this.context;
        }
        set
        {
            context = value;
        }
    }

    public int Pid
    {
        get
        {
            return this.pid;
        }
        set
        {
            pid = value;
        }
    }

    public int Pnum
    {
        get
        {
            return this.pnum;
        }
        set
        {
            pnum = value;
        }
    }

    public int State
    {
        get
        {
            return this.state;
        }
        set
        {
            state = value;
        }
    }

    public DateTime EndTime
    {
        get
        {
            return this.endTime;
        }
        set
        {
            endTime = value;
        }
    }

    public string SendName
    {
        get
        {
            return this.sendName;
        }
        set
        {
            sendName = value;
        }
    }
}
