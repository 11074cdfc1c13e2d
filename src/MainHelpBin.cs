/*
 * Holds one row of the help table; MainHelpBinReader fills Id, Classify, Caption and Content from
 * columns 0 to 3, and Id is its dictionary key.
 */
using UnityEngine;
using System;

public class MainHelpBin
{

    private int id;
    private int classify;
    private String caption;
    private String content;

    public String Caption
    {
        get { return caption; }
        set { caption = value; }
    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public int Classify
    {
        get { return classify; }
        set { classify = value; }
    }

    public String Content
    {
        get { return content; }
        set { content = value; }
    }

}
