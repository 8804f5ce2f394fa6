/*
 * Holds one site configuration entry: a Name, a Value, and an Items dictionary of child entries
 * from string to string.
 */
using System.Collections.Generic;

namespace BrineRio.Entity
{
	/// <summary>
	/// 网站系统基础配置记录类
	/// </summary>
	public class BaseConfigNode
    {
        private string NameFiled;
        private string ValueField;
        /// <summary>
        /// Created with each instance, so Items is never null unless a caller assigns null through
        /// the setter. The default comparer makes its keys case-sensitive.
        /// </summary>
        private Dictionary<string, string> ItemsFiled = new Dictionary<string, string>();

        public BaseConfigNode()
        {
        }
        /// <summary>
        /// 配置记录名称
        /// </summary>
        public string Name
        {
            get { return NameFiled; }
            set { NameFiled = value; }
        }

        /// <summary>
        /// 配置记录值
        /// </summary>
        public string Value
        {
            get { return ValueField; }
            set { ValueField = value; }
        }

        /// <summary>
        /// 子配置记录集合
        /// </summary>
        public Dictionary<string,string> Items
        {
            get { return ItemsFiled; }
            // Replaces the whole dictionary reference; the old entries are not copied over.
            set { ItemsFiled = value; }
        }
	}
}
