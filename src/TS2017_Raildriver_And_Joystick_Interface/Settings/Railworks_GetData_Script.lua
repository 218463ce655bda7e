-- Railworks_GetData_Script.lua: copied to the game's plugins folder and loaded by the engine
-- scripts the Data Extractor wrote. getdata (interval) is called from the engine's Update; ten
-- times a second it writes the loco's data to plugins/getdata.txt, five lines a value:
--   ControlType:<group>  ControlName:<name>  Min:<min>  Max:<max>  Value:<value>
-- and applies the "Name:Value" lines the interface wrote to plugins/sendcommand.txt.

-- Controls reported when the loco has them: the control name and its ControlNames group.
local Controls = {
	{ "Reverser", "Reverser" }, { "Regulator", "Throttle" }, { "VirtualThrottle", "Throttle" },
	{ "ThrottleAndBrake", "ThrottleAndBrake" }, { "TrainBrakeControl", "TrainBrake" },
	{ "VirtualBrake", "TrainBrake" }, { "DynamicBrake", "DynamicBrake" },
	{ "EngineBrakeControl", "LocoBrake" }, { "VirtualEngineBrakeControl", "LocoBrake" },
	{ "HandBrake", "HandBrake" }, { "Wipers", "Wiper" }, { "WiperSpeed", "Wiper" },
	{ "Headlights", "Lights" }, { "GearLever", "Gear" }, { "CruiseControlSpeed", "TargetSpeed" },
	{ "AWS", "AWS" }, { "Sifa", "Sifa" }, { "DSD", "DSD" }, { "VigilAlarm", "Vigil" },
	{ "DoorsOpenCloseLeft", "Doors" }, { "EmergencyBrake", "EmergencyBrake" },
	{ "BoilerPressureGaugePSI", "BoilerPressure" }, { "Ammeter", "Ammeter" }, { "RPM", "RPM" },
	{ "MainReservoirPressurePSIDisplayed", "MainReservoirPressure" },
	{ "AirBrakePipePressurePSI", "AirBrakePipePressure" }, { "Blower", "Blower" },
	{ "Damper", "Damper" }, { "FireboxDoor", "FireboxDoor" }, { "Stoking", "Stoking" },
	{ "SmallEjector", "SmallEjector" }, { "LargeEjector", "LargeEjector" },
}

local GetDataFile = "plugins/getdata.txt"
local SendCommandFile = "plugins/sendcommand.txt"
local SimulationTime = 0
local SinceWrite = 0

local function Record (lines, group, name, min, max, value)
	table.insert (lines, "ControlType:" .. group)
	table.insert (lines, "ControlName:" .. name)
	table.insert (lines, "Min:" .. tostring (min))
	table.insert (lines, "Max:" .. tostring (max))
	table.insert (lines, "Value:" .. tostring (value))
end

local function ApplyCommands ()
	local file = io.open (SendCommandFile, "r")
	if not file then
		return
	end
	for line in file:lines () do
		local name, value = string.match (line, "^([^:]+):(.+)$")
		value = tonumber (value)
		if name and value and Call ("*:ControlExists", name, 0) == 1 then
			Call ("*:SetControlValue", name, 0, value)
		end
	end
	file:close ()
	-- A command is applied once; the interface writes the next one.
	file = io.open (SendCommandFile, "w")
	if file then
		file:close ()
	end
end

function getdata (interval)
	interval = interval or 0
	SimulationTime = SimulationTime + interval
	SinceWrite = SinceWrite + interval
	ApplyCommands ()
	if SinceWrite < 0.1 then
		return
	end
	SinceWrite = 0

	local lines = {}
	for _, control in ipairs (Controls) do
		local name, group = control[1], control[2]
		if Call ("*:ControlExists", name, 0) == 1 then
			Record (lines, group, name, Call ("*:GetControlMinimum", name, 0), Call ("*:GetControlMaximum", name, 0), Call ("*:GetControlValue", name, 0))
		end
	end
	Record (lines, "Speed", "CurrentSpeed", 0, 0, Call ("*:GetSpeed"))
	Record (lines, "SimulationTime", "SimulationTime", 0, 0, SimulationTime)
	Record (lines, "TimeOfDay", "TimeOfDay", 0, 86400, SysCall ("ScenarioManager:GetTimeOfDay"))
	Record (lines, "Gradient", "Gradient", -100, 100, Call ("*:GetGradient"))
	Record (lines, "CurrentSpeedLimit", "CurrentSpeedLimit", 0, 0, Call ("*:GetCurrentSpeedLimit"))
	local limitType, limitSpeed, limitDistance = Call ("*:GetNextSpeedLimit", 0, 0)
	if limitType and limitType >= 0 then
		Record (lines, "NextSpeedLimitSpeed", "NextSpeedLimitSpeed", 0, 0, limitSpeed)
		Record (lines, "NextSpeedLimitDistance", "NextSpeedLimitDistance", 0, 0, limitDistance)
	else
		Record (lines, "NextSpeedLimitDistance", "NextSpeedLimitDistance", 0, 0, -1)
	end
	local backType, backSpeed, backDistance = Call ("*:GetNextSpeedLimit", 1, 0)
	if backType and backType >= 0 then
		Record (lines, "NextSpeedLimitBackSpeed", "NextSpeedLimitBackSpeed", 0, 0, backSpeed)
		Record (lines, "NextSpeedLimitBackDistance", "NextSpeedLimitBackDistance", 0, 0, backDistance)
	else
		Record (lines, "NextSpeedLimitBackDistance", "NextSpeedLimitBackDistance", 0, 0, -1)
	end

	local file = io.open (GetDataFile, "w")
	if file then
		file:write (table.concat (lines, "\n"), "\n")
		file:close ()
	end
end
