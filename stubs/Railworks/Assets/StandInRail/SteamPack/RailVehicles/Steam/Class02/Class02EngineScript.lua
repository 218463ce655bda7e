-- Stand-in engine script of the Class02 tank engine (the game runs it; here it is only edited).
function Update (interval)
end
