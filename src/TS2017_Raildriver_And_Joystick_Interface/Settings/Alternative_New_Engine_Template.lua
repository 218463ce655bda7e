-- Engine script written by the TS2017 Raildriver And Joystick Interface's Data Extractor.
-- Like New_Engine_Template.lua, but the interface's data exchange runs before the engine's own
-- script, for locos whose script undoes the commands otherwise.
require ("plugins/Railworks_GetData_Script")
require ("%ORIGINAL_SCRIPT%")

local OriginalUpdate = Update

function Update (interval)
	getdata (interval)
	if OriginalUpdate then
		OriginalUpdate (interval)
	end
end
