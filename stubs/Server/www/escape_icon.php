<html><body><p>escape_icon</p></body></html>
