<html><body><p>actad</p></body></html>
