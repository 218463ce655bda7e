-- Engine script written by the TS2017 Raildriver And Joystick Interface's Data Extractor.
-- It runs the engine's own script, kept beside it as .rdbak, and then reports the loco's data
-- to the interface through plugins/getdata.txt and applies its commands from plugins/sendcommand.txt.
require ("plugins/Railworks_GetData_Script")
require ("%ORIGINAL_SCRIPT%")

local OriginalUpdate = Update

function Update (interval)
	if OriginalUpdate then
		OriginalUpdate (interval)
	end
	getdata (interval)
end
