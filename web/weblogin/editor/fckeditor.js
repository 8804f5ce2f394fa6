/*
 * fckeditor.js - stand-in for the browser-side FCKeditor, which can't be had.
 * It has only the members that BrineRio.Control.FCKeditor calls
 * (new FCKeditor(name), BasePath, Width, Height, Config, Value, Create()):
 * Create() writes a plain editable textarea named after the instance, holding
 * Value, so the text (HTML source) is posted with the form under that name.
 */
function FCKeditor(instanceName, width, height, toolbarSet, value)
{
	this.InstanceName = instanceName;
	this.Width = width || '100%';
	this.Height = height || '200';
	this.ToolbarSet = toolbarSet || 'Default';
	this.Value = value || '';
	this.BasePath = 'editor/';
	this.Config = {};
}

FCKeditor.prototype.CreateHtml = function()
{
	var w = String(this.Width), h = String(this.Height);
	if (/^\d+$/.test(w)) w += 'px';
	if (/^\d+$/.test(h)) h += 'px';
	var v = String(this.Value).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;');
	return '<textarea name="' + this.InstanceName + '" id="' + this.InstanceName + '"'
		+ ' style="width:' + w + ';height:' + h + ';box-sizing:border-box">' + v + '</textarea>';
};

FCKeditor.prototype.Create = function()
{
	document.write(this.CreateHtml());
};
