/*
 * Holds the page list read from XML, with a List root containing Main entries (一级列表) that each
 * carry label and mask attributes and Sub children (二级列表). Init deserializes the XML into a shared
 * static instance. InitEmpty sets that instance to an empty list instead. 顶级标签 turns the list into
 * header tabs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UIBase.Control;
using UIFace;
using UIFace.MediaData;

namespace ChildUI.Pages
{
    [XmlRoot("List")]
    public class 所有列表
    {
        static 所有列表 _instance;
        [XmlElement("Main")]
        public 一级列表[] 页面 { get; set; }

        public IEnumerable<HeaderItem> 顶级标签
        {
            get
            {
                // The fixed tab always comes first, followed by one tab per Main entry whose Args
                // is "/列表?n=" plus its label, for example a label of A gives "/列表?n=A".
                var list = new List<HeaderItem> { new HeaderItem { Label = "最近播放", Args = "/Favorites" } };
                if (页面 != null)
                    list.AddRange(页面.Select(d => new HeaderItem { Label = d.名称, Args = "/列表?n=" + d.名称 }));
                // The path is built by plain string concatenation, so RootFolder must end with a
                // separator.
                if (File.Exists(HostFaceService.Current.RootFolder + "Xzt\\xzt.dll"))
                    list.Add(new HeaderItem { Label = "小侦探", Args = "/小侦探" });
                return list;
            }
        }

        public static void Init(Stream s)
        {
            var xs = new XmlSerializer(typeof(所有列表));
            try
            {
                _instance = xs.Deserialize(s) as 所有列表;
            }
            catch (Exception ex)
            {
                // On a parse failure only the message is logged, and _instance keeps whatever
                // value it held before.
                HostFaceService.Current.Log(ex.Message);
            }
        }

        public static void InitEmpty()
        {
            _instance = new 所有列表 { 页面 = new 一级列表[0] };
        }

        /// <summary>
        /// This is null until Init succeeds or InitEmpty runs.
        /// </summary>
        public static 所有列表 Instance { get { return _instance; } }
    }

    public class 一级列表
    {
        [XmlAttribute("label")]
        public string 名称 { get; set; }
        [XmlAttribute("mask")]
        public string 标志位 { get; set; }
        [XmlElement("Sub")]
        public 二级列表[] 页面 { get; set; }
    }

    public class 二级列表
    {
        [XmlAttribute("label")]
        public string 名称 { get; set; }
        [XmlAttribute("mask")]
        public string 标志位 { get; set; }
    }
}
