-- Stand-in engine script of the Class01 diesel (the game runs it; here it is only edited).
function Initialise ()
	Call ("BeginUpdate")
end

function Update (interval)
	if Call ("*:GetControlValue", "AWS", 0) > 0 then
		Call ("*:SetControlValue", "Regulator", 0, 0)
	end
end
